// Stands in for 32feet.NET and the Bluetooth radio: the radio is the text file named by
// BLUETOOTH_RADIO, one device in range a line: address;name;pin;paired;service.
using System;
using System.IO;
using System.Linq;
using InTheHand.Net.Sockets;

namespace InTheHand.Net {
    public class BluetoothAddress {
        readonly string text;

        BluetoothAddress(string text) { this.text = text; }

        public static BluetoothAddress Parse(string address) {
            byte[] bytes = Convert.FromHexString(address.Replace(":", ""));
            if (bytes.Length != 6) throw new FormatException(address);
            return new BluetoothAddress(BitConverter.ToString(bytes).Replace('-', ':'));
        }

        public override string ToString() => text;
    }
}

namespace InTheHand.Net.Bluetooth {
    public static class BluetoothService {
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity {
        public static bool PairRequest(BluetoothAddress device, string pin) {
            var info = new BluetoothDeviceInfo(device);
            if (info.index < 0 || info.Field(2) != pin) return false;
            info.Save(3, "True");
            return true;
        }
    }
}

namespace InTheHand.Net.Sockets {
    public class BluetoothDeviceInfo {
        static string Radio => Environment.GetEnvironmentVariable("BLUETOOTH_RADIO");
        readonly string[] lines;
        internal readonly int index;

        BluetoothDeviceInfo(string[] lines, int index) { this.lines = lines; this.index = index; }

        public BluetoothDeviceInfo(BluetoothAddress address) {
            lines = File.ReadAllLines(Radio);
            index = Array.FindIndex(lines, line => line.StartsWith(address + ";"));
        }

        internal static BluetoothDeviceInfo[] InRange() {
            string[] lines = File.ReadAllLines(Radio);
            return lines.Select((line, i) => new BluetoothDeviceInfo(lines, i)).ToArray();
        }

        internal string Field(int i) => lines[index].Split(';')[i];

        internal void Save(int i, string value) {
            string[] fields = lines[index].Split(';');
            fields[i] = value;
            lines[index] = string.Join(";", fields);
            File.WriteAllLines(Radio, lines);
        }

        public BluetoothAddress DeviceAddress => BluetoothAddress.Parse(Field(0));
        public string DeviceName => Field(1);
        public bool Authenticated => bool.Parse(Field(3));

        /// <summary>
        /// This stub keeps one service per device, so enabling a service replaces any other, and
        /// disabling any service clears that one, whereas 32feet.NET turns each service on or off
        /// separately.
        /// </summary>
        public void SetServiceState(Guid service, bool state, bool throwOnError) {
            if (!Authenticated) {
                if (throwOnError) throw new InvalidOperationException("Not paired");
                return;
            }
            Save(4, state ? service.ToString() : "");
        }
    }

    public class BluetoothClient {
        public BluetoothDeviceInfo[] DiscoverDevicesInRange() => BluetoothDeviceInfo.InRange();
    }
}
