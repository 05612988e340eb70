using Microsoft.Win32;

namespace Common
{
    /// <summary>
    /// One registry key (a path under a root) and its values.
    /// </summary>
    public class Register
    {
        public Register(string subKey, RegDomain domain)
        {
            SubKey = subKey;
            Domain = domain;
        }

        public string SubKey { get; private set; }
        public RegDomain Domain { get; private set; }

        private RegistryKey Root
        {
            get
            {
                switch (Domain)
                {
                    case RegDomain.ClassesRoot: return Registry.ClassesRoot;
                    case RegDomain.CurrentUser: return Registry.CurrentUser;
                    case RegDomain.User: return Registry.Users;
                    case RegDomain.CurrentConfig: return Registry.CurrentConfig;
                    case RegDomain.PerformanceData: return Registry.PerformanceData;
                    default: return Registry.LocalMachine;
                }
            }
        }

        public bool IsSubKeyExist()
        {
            using (var key = Root.OpenSubKey(SubKey))
                return key != null;
        }

        public bool CreateSubKey()
        {
            using (var key = Root.CreateSubKey(SubKey))
                return key != null;
        }

        public bool WriteRegeditKey(string name, object content, RegValueKind regValueKind)
        {
            using (var key = Root.CreateSubKey(SubKey))
            {
                if (key == null)
                    return false;
                key.SetValue(name, content, ToValueKind(regValueKind));
                return true;
            }
        }

        /// <summary>The value, or null when the key or the value does not exist.</summary>
        public object ReadRegeditKey(string name)
        {
            using (var key = Root.OpenSubKey(SubKey))
                return key == null ? null : key.GetValue(name);
        }

        private static RegistryValueKind ToValueKind(RegValueKind kind)
        {
            switch (kind)
            {
                case RegValueKind.String: return RegistryValueKind.String;
                case RegValueKind.ExpandString: return RegistryValueKind.ExpandString;
                case RegValueKind.Binary: return RegistryValueKind.Binary;
                case RegValueKind.DWord: return RegistryValueKind.DWord;
                case RegValueKind.MultiString: return RegistryValueKind.MultiString;
                case RegValueKind.QWord: return RegistryValueKind.QWord;
                default: return RegistryValueKind.Unknown;
            }
        }
    }
}
