// Stand-in for the "pdfforge DataStorage" library (part of PDFCreator, not served): a flat store of
// values under backslash paths ("Section\Sub\Key") and the registry and INI storages that read
// and write it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace pdfforge.DataStorage
{
    public class Data
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> order = new List<string>();

        public static Data CreateDataStorage()
        {
            return new Data();
        }

        public string GetValue(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public void SetValue(string key, string value)
        {
            if (!values.ContainsKey(key))
                order.Add(key);
            values[key] = value ?? "";
        }

        public IEnumerable<string> GetKeys()
        {
            return order.ToList();
        }

        /// <summary>The distinct section paths, each with its trailing backslash ("0\", "a\b\").</summary>
        public IEnumerable<string> GetSections()
        {
            return order.Select(k => k.Substring(0, k.LastIndexOf('\\') + 1)).Where(s => s.Length > 0)
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        public void Clear()
        {
            values.Clear();
            order.Clear();
        }
    }
}

namespace pdfforge.DataStorage.Storage
{
    public interface IStorage
    {
        void ReadData(Data data);
        void WriteData(Data data);
    }

    /// <summary>Keeps the data under a registry key: each section is a subkey.</summary>
    public class RegistryStorage : IStorage
    {
        private readonly RegistryHive hive;
        private readonly string path;
        private readonly bool clearOnWrite;

        public RegistryStorage(RegistryHive hive, string registryPath, bool clearOnWrite)
        {
            this.hive = hive;
            path = registryPath;
            this.clearOnWrite = clearOnWrite;
        }

        private RegistryKey Root
        {
            get { return RegistryKey.OpenBaseKey(hive, RegistryView.Default); }
        }

        public void ReadData(Data data)
        {
            using (var key = Root.OpenSubKey(path))
                if (key != null)
                    Read(key, "", data);
        }

        private static void Read(RegistryKey key, string prefix, Data data)
        {
            foreach (string name in key.GetValueNames())
                data.SetValue(prefix + name, Convert.ToString(key.GetValue(name)));
            foreach (string sub in key.GetSubKeyNames())
                using (var subKey = key.OpenSubKey(sub))
                    Read(subKey, prefix + sub + "\\", data);
        }

        public void WriteData(Data data)
        {
            if (clearOnWrite)
                Root.DeleteSubKeyTree(path, false);
            using (var key = Root.CreateSubKey(path))
            {
                foreach (string name in data.GetKeys())
                {
                    int cut = name.LastIndexOf('\\');
                    using (var target = cut < 0 ? null : key.CreateSubKey(name.Substring(0, cut)))
                        (target ?? key).SetValue(name.Substring(cut + 1), data.GetValue(name));
                }
            }
        }
    }

    /// <summary>Keeps the data in an INI file: "a\b\Key" is Key= in section [a\b].</summary>
    public class IniStorage : IStorage
    {
        private readonly string file;
        private readonly Encoding encoding;

        public IniStorage(string fileName, Encoding encoding)
        {
            file = fileName;
            this.encoding = encoding;
        }

        public void ReadData(Data data)
        {
            string section = "";
            foreach (string raw in File.ReadAllLines(file, encoding))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    section = section.Length == 0 ? "" : section + "\\";
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0)
                    data.SetValue(section + line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
        }

        public void WriteData(Data data)
        {
            var text = new StringBuilder();
            foreach (var group in data.GetKeys().GroupBy(k => k.Substring(0, Math.Max(0, k.LastIndexOf('\\')))))
            {
                if (group.Key.Length > 0)
                    text.Append('[').Append(group.Key).Append("]\r\n");
                foreach (string key in group)
                    text.Append(key.Substring(key.LastIndexOf('\\') + 1)).Append('=').Append(data.GetValue(key)).Append("\r\n");
            }
            File.WriteAllText(file, text.ToString(), encoding);
        }
    }
}
