/*
 * Pairs with the Bluetooth device whose address is the first command-line argument; on success it
 * enables that device's serial port service and prints its address, and any exception prints Fail.
 */
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System;

namespace _32FeetConsoleAppLib
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // With no arguments nothing is attempted and nothing is printed.
                if (args.Length != 0)
                {
                    // A malformed address throws here and ends in the Fail output.
                    BluetoothAddress bluetoothAddress = BluetoothAddress.Parse(args[0]);

                    bool isPaired = BluetoothSecurity.PairRequest(bluetoothAddress, "1234");

                    if (isPaired)
                    {
                        var device = new BluetoothDeviceInfo(bluetoothAddress);
                        device.SetServiceState(BluetoothService.SerialPort, true, true);

                        Console.WriteLine(device.DeviceAddress + " Is Paired");
                    }
                }



            }
            catch (Exception)
            {

                Console.WriteLine("Fail");
            }
        }
    }
}
