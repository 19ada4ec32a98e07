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
            get { object value; Properties.TryGetValue(name, out value); return value; }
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

        public object InvokeMethod(string method, ManagementBaseObject parameters, object options)
        {
            if (method == "EnableStatic")
            {
                this["IPAddress"] = parameters["IPAddress"];
                this["IPSubnet"] = parameters["SubnetMask"];
                Class.Save();
            }
            return null;
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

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
                    bool flag;
                    instance[pair[0]] = bool.TryParse(pair[1], out flag) ? (object)flag : pair[1].Split(',');
                }
                instances.Add(instance);
            }
            return instances;
        }

        internal void Save()
        {
            File.WriteAllLines(path, instances.Select(instance => string.Join(" ", instance.Properties
                .Where(p => p.Value != null)
                .Select(p => p.Key + "=" + (p.Value is string[] ? string.Join(",", (string[])p.Value) : p.Value)))));
        }
    }
}
