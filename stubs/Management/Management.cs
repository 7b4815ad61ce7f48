// Stand-in for System.Management (WMI), which Mono does not implement. It answers only queries of
// Win32_UserAccount, from this machine's own accounts in /etc/passwd: Name is the account name and
// sid is S-1-5-21-<three numbers made from /etc/machine-id>-<RID>, RID 500 for root (the built-in
// administrator) and 1000 plus the uid for the others.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObject
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(string name, string sid)
        {
            properties["Name"] = name;
            properties["SID"] = sid;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            if (query.IndexOf("Win32_UserAccount", StringComparison.OrdinalIgnoreCase) < 0)
                throw new NotSupportedException("The System.Management stand-in answers only Win32_UserAccount: " + query);
            string id = File.ReadAllText("/etc/machine-id").Trim();
            string domain = "S-1-5-21";
            for (int i = 0; i < 3; i++)
                domain += "-" + Convert.ToUInt32(id.Substring(8 * i, 8), 16);
            List<ManagementObject> accounts = new List<ManagementObject>();
            foreach (string line in File.ReadAllLines("/etc/passwd"))
            {
                string[] f = line.Split(':');
                if (f.Length < 3)
                    continue;
                long uid = long.Parse(f[2]);
                accounts.Add(new ManagementObject(f[0], domain + "-" + (uid == 0 ? 500 : 1000 + uid)));
            }
            return new ManagementObjectCollection(accounts);
        }
    }
}
