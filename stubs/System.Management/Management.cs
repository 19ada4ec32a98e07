// Stand-in for WMI: a class's instances are the lines of <class>.txt in the current folder, each
// property Name=Value, a bool True or False, else an array split at commas.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal Dictionary<string, object> Properties = new Dictionary<string, object>();

        public object this[string name]
        {
            // Unknown names give null here, whereas System.Management throws a
            // ManagementException.
            get { Properties.TryGetValue(name, out object value); return value; }
            set { Properties[name] = value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementClass Class;

        public ManagementBaseObject GetMethodParameters(string method)
        {
            return new ManagementBaseObject();
        }

        /// <summary>
        /// The method name and options are ignored: every call is treated as setting IPAddress and
        /// SubnetMask and, on success, rewrites the class file, unlike WMI, which runs the named
        /// method.
        /// </summary>
        public ManagementBaseObject InvokeMethod(string method, ManagementBaseObject parameters, object options)
        {
            string[] addresses = (string[])parameters["IPAddress"], masks = (string[])parameters["SubnetMask"];
            uint code = !addresses.All(a => Net.IPAddress.TryParse(a, out _)) ? 70u
                : masks.Length != addresses.Length ? 66u : 0u;
            if (code == 0)
            {
                this["IPAddress"] = addresses;
                this["IPSubnet"] = masks;
                Class.Save();
            }
            return new ManagementBaseObject { ["ReturnValue"] = code };
        }
    }

    public class ManagementObjectCollection : List<ManagementObject> { }

    public class ManagementClass
    {
        string path;
        ManagementObjectCollection instances;

        public ManagementClass(string name)
        {
            path = name + ".txt";
        }

        public ManagementObjectCollection GetInstances()
        {
            instances = new ManagementObjectCollection();
            foreach (string line in File.ReadAllLines(path))
            {
                ManagementObject instance = new ManagementObject { Class = this };
                foreach (string property in line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] pair = property.Split(new[] { '=' }, 2);
                    instance[pair[0]] = bool.TryParse(pair[1], out bool flag) ? (object)flag : pair[1].Split(',');
                }
                instances.Add(instance);
            }
            return instances;
        }

        internal void Save()
        {
            File.WriteAllLines(path, instances.Select(instance => string.Join(" ", instance.Properties
                .Select(p => p.Key + "=" + (p.Value is string[] ? string.Join(",", (string[])p.Value) : p.Value)))));
        }
    }
}
