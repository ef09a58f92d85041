// Stand-in for System.Management's WMI query, which Mono does not implement. Only the members this
// program uses: the device query lists the serial devices this machine's kernel knows
// (/sys/class/tty/<name> with a device entry), each captioned with its driver and its port.

using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    /// <summary>One device found by the query; its properties are read by name.</summary>
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return properties.TryGetValue(propertyName, out object value) ? value : null; }
            set { properties[propertyName] = value; }
        }
    }

    /// <summary>Runs the Plug and Play device query against the machine's serial devices.</summary>
    public class ManagementObjectSearcher : IDisposable
    {
        private const string TtyClassFolder = "/sys/class/tty";

        public ManagementObjectSearcher(string queryString)
        {
        }

        /// <summary>
        /// One object per serial device, its "Caption" naming the driver and holding the port as
        /// SerialPort.GetPortNames spells it, for example "cp210x (/dev/ttyUSB0)".
        /// </summary>
        public IEnumerable<ManagementObject> Get()
        {
            var devices = new List<ManagementObject>();
            if (!Directory.Exists(TtyClassFolder))
            {
                return devices;
            }
            foreach (string tty in Directory.GetDirectories(TtyClassFolder))
            {
                string device = Path.Combine(tty, "device");
                if (!Directory.Exists(device))
                {
                    continue;
                }
                // The device's uevent names its driver as DRIVER=<name>.
                string uevent = Path.Combine(device, "uevent");
                string driver = File.Exists(uevent) ? File.ReadAllLines(uevent).FirstOrDefault(line => line.StartsWith("DRIVER=")) : null;
                var found = new ManagementObject();
                found["Caption"] = (driver == null ? "serial" : driver.Substring("DRIVER=".Length)) + " (/dev/" + Path.GetFileName(tty) + ")";
                devices.Add(found);
            }
            return devices;
        }

        public void Dispose()
        {
        }
    }
}
