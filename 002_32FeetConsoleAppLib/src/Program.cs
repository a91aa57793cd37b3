using System;
using InTheHand.Net.Sockets;
using System.Collections.Generic;

namespace _32FeetConsoleAppLib {
    class Program {
        static void Main(string[] args) {
            // Any exception from the Bluetooth stack or a device entry ends the scan with "Fail".
            try {
                BluetoothClient client = new BluetoothClient();

                BluetoothDeviceInfo[] devices = client.DiscoverDevicesInRange();

                List<BluetoothDeviceInfo> shimmer_devices_list = new List<BluetoothDeviceInfo>();

                foreach (BluetoothDeviceInfo device_info in devices) {

                    // Any device whose name contains `Shimmer` is taken as a
                    // candidate; the host computer picks the correct one.
                    const string expected_device_name = @"Shimmer";
                    // The match is case-sensitive and may fall anywhere in the name.
                    if (device_info.DeviceName.Contains(expected_device_name)) {
                        shimmer_devices_list.Add(device_info);
                        // Each line is address;name;paired, so the host can split on semicolons.
                        Console.WriteLine(device_info.DeviceAddress + ";" +
                            device_info.DeviceName + ";" + device_info.Authenticated);
                    }
                }
            }
            catch (Exception) {
                Console.WriteLine("Fail");
            }
        }
    }
}
