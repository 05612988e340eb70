// Stand-in for System.Management (WMI) on Linux/Mono: only the members its callers use.
// A WQL query "SELECT ... FROM Win32_LogicalDisk [WHERE Property = value]" is answered from this
// machine's mount table (/proc/mounts, or the file named by the environment variable
// SYSTEM_MANAGEMENT_MOUNTS): each mounted file system is one logical disk, network file systems
// (nfs, cifs, smb, sshfs, ...) with DriveType 4, block devices with DriveType 3; sizes come from statvfs.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; private set; }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private static readonly Regex Wql = new Regex(
            @"^\s*SELECT\s+.+?\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*(?:'([^']*)'|""([^""]*)""|(\S+)))?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly ManagementScope scope;
        private readonly ObjectQuery query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            this.scope = scope;
            this.query = query;
        }

        public void Dispose()
        {
        }

        public ManagementObjectCollection Get()
        {
            Match m = Wql.Match(query.QueryString);
            if (!m.Success)
                throw new ManagementException("Invalid query");
            if (!string.Equals(m.Groups[1].Value, "Win32_LogicalDisk", StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Invalid class");

            IEnumerable<ManagementObject> disks = LogicalDisks.Read();
            if (m.Groups[2].Success)
            {
                string name = m.Groups[2].Value;
                string value = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Success ? m.Groups[4].Value : m.Groups[5].Value;
                disks = disks.Where(d => d.Properties.Has(name)
                    && string.Equals(Convert.ToString(d[name], CultureInfo.InvariantCulture), value, StringComparison.OrdinalIgnoreCase));
            }
            return new ManagementObjectCollection(disks.ToList());
        }
    }

    /// <summary>
    /// A WMI class whose instances are read from this machine: Win32_Processor (ProcessorId from
    /// /proc/cpuinfo), Win32_BaseBoard, Win32_BIOS (SerialNumber from /sys/class/dmi/id) and
    /// Win32_PhysicalMedia (SerialNumber of each disk from /sys/block). Unreadable values are "".
    /// </summary>
    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            var items = new List<ManagementObject>();
            switch (className.ToLowerInvariant())
            {
                case "win32_processor":
                    items.Add(Instance("ProcessorId", ProcessorId()));
                    break;
                case "win32_baseboard":
                    items.Add(Instance("SerialNumber", ReadFirstLine("/sys/class/dmi/id/board_serial")));
                    break;
                case "win32_bios":
                    items.Add(Instance("SerialNumber", ReadFirstLine("/sys/class/dmi/id/product_serial")));
                    break;
                case "win32_physicalmedia":
                    if (Directory.Exists("/sys/block"))
                        foreach (string disk in Directory.GetDirectories("/sys/block"))
                            if (File.Exists(System.IO.Path.Combine(disk, "device", "serial")))
                                items.Add(Instance("SerialNumber", ReadFirstLine(System.IO.Path.Combine(disk, "device", "serial"))));
                    break;
                default:
                    throw new ManagementException("Invalid class");
            }
            return new ManagementObjectCollection(items);
        }

        private static ManagementObject Instance(string name, string value)
        {
            var o = new ManagementObject();
            o.Properties.Add(name, value);
            return o;
        }

        private static string ReadFirstLine(string file)
        {
            try
            {
                return File.ReadLines(file).FirstOrDefault()?.Trim() ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        // The processor's identification from /proc/cpuinfo (x86: family, model and stepping as
        // CPUID's signature; Arm: implementer, part and revision), in hex.
        private static string ProcessorId()
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                foreach (string line in File.ReadLines("/proc/cpuinfo"))
                {
                    int colon = line.IndexOf(':');
                    if (colon < 0)
                    {
                        if (fields.Count > 0)
                            break;
                        continue;
                    }
                    string key = line.Substring(0, colon).Trim();
                    if (!fields.ContainsKey(key))
                        fields[key] = line.Substring(colon + 1).Trim();
                }
            }
            catch (Exception)
            {
                return "";
            }
            Func<string, int> number = k =>
            {
                string v;
                int n;
                if (!fields.TryGetValue(k, out v)) return 0;
                if (v.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    return int.TryParse(v.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out n) ? n : 0;
                return int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
            };
            if (fields.ContainsKey("cpu family"))
            {
                int family = number("cpu family"), model = number("model"), stepping = number("stepping");
                int signature = (stepping & 0xF) | ((model & 0xF) << 4) | (Math.Min(family, 0xF) << 8)
                    | (((model >> 4) & 0xF) << 16) | ((family > 0xF ? family - 0xF : 0) << 20);
                return signature.ToString("X8");
            }
            int arm = (number("CPU implementer") << 24) | (number("CPU part") << 4) | number("CPU revision");
            return arm.ToString("X8");
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementBaseObject
    {
        private readonly PropertyDataCollection properties = new PropertyDataCollection();

        public PropertyDataCollection Properties
        {
            get { return properties; }
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName].Value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> items = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        public PropertyData this[string propertyName]
        {
            get
            {
                PropertyData data;
                if (!items.TryGetValue(propertyName, out data))
                    throw new ManagementException("Not found");
                return data;
            }
        }

        internal bool Has(string name)
        {
            return items.ContainsKey(name);
        }

        internal void Add(string name, object value)
        {
            items[name] = new PropertyData(name, value);
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }

    // Win32_LogicalDisk instances built from the mount table.
    internal static class LogicalDisks
    {
        private static readonly string[] NetworkTypes =
        {
            "nfs", "nfs4", "cifs", "smb3", "smbfs", "ncpfs", "afs", "ceph", "glusterfs", "9p",
            "fuse.sshfs", "fuse.glusterfs", "fuse.cephfs", "davfs", "fuse.davfs2"
        };

        internal static IEnumerable<ManagementObject> Read()
        {
            string table = Environment.GetEnvironmentVariable("SYSTEM_MANAGEMENT_MOUNTS");
            if (string.IsNullOrEmpty(table))
                table = "/proc/mounts";

            foreach (string line in File.ReadAllLines(table))
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 3)
                    continue;
                string source = Unescape(f[0]), mountPoint = Unescape(f[1]), type = f[2];

                uint driveType;
                if (NetworkTypes.Contains(type))
                    driveType = 4;
                else if (source.StartsWith("/dev/", StringComparison.Ordinal))
                    driveType = 3;
                else
                    continue;

                var disk = new ManagementObject();
                disk.Properties.Add("DeviceID", mountPoint);
                disk.Properties.Add("DriveType", driveType);
                disk.Properties.Add("FileSystem", type);
                disk.Properties.Add("ProviderName", driveType == 4 ? source : null);
                disk.Properties.Add("VolumeName", Path.GetFileName(mountPoint));
                ulong size = 0, free = 0;
                try
                {
                    var drive = new Mono.Unix.UnixDriveInfo(mountPoint);
                    size = (ulong)drive.TotalSize;
                    free = (ulong)drive.TotalFreeSpace;
                }
                catch (Exception)
                {
                    // An unreachable share reports no sizes, as WMI does.
                }
                disk.Properties.Add("Size", size);
                disk.Properties.Add("FreeSpace", free);
                yield return disk;
            }
        }

        // The mount table writes blanks and backslashes in names as octal escapes (\040, \134).
        private static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0)
                return s;
            var bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && IsOctal(s, i + 1))
                {
                    bytes.Add((byte)Convert.ToInt32(s.Substring(i + 1, 3), 8));
                    i += 3;
                }
                else
                    bytes.AddRange(Encoding.UTF8.GetBytes(s[i].ToString()));
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private static bool IsOctal(string s, int start)
        {
            if (start + 3 > s.Length)
                return false;
            for (int i = start; i < start + 3; i++)
                if (s[i] < '0' || s[i] > '7')
                    return false;
            return true;
        }
    }
}
