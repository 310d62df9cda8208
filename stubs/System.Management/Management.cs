// Stands in for Windows' WMI (System.Management), which Mono does not implement: only what fclass calls.
// Win32_Processor has one instance, whose ProcessorId is taken from the identity lines of this machine's
// /proc/cpuinfo; a property an instance lacks throws, as WMI does, and any other class has no instances.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace System.Management
{
    public class ManagementClass
    {
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            var instances = new List<ManagementObject>();
            if (path == "Win32_Processor")
            {
                instances.Add(new ManagementObject(new Dictionary<string, object> { { "ProcessorId", ProcessorId() } }));
            }
            return new ManagementObjectCollection(instances);
        }

        private static string ProcessorId()
        {
            string[] identity = { "vendor_id", "cpu family", "model", "model name", "stepping" };
            var lines = File.ReadLines("/proc/cpuinfo").TakeWhile(line => line.Trim() != "")
                .Where(line => identity.Contains(line.Split(':')[0].Trim()));
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(string.Join("\n", lines)));
                return BitConverter.ToString(hash, 0, 8).Replace("-", "");
            }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            this.instances = instances;
        }

        public IEnumerator GetEnumerator()
        {
            return instances.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }
}
