// Stand-in for InstallUtil.exe, the .NET Framework host that runs the installers of an assembly:
//   mono InstallUtil.exe [/u | /uninstall] [/Key=Value ...] Assembly.dll
// Every public Installer class marked [RunInstaller(true)] is created with an InstallContext whose
// Parameters hold the /Key=Value arguments as given (Mono's InstallContext would keep the "/" and
// lower-case the values), then Install and Commit run (Rollback after a failed Install), or
// Uninstall with /u. Exit code 0 on success, 1 on failure.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;

namespace InstallUtil
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // An argument naming a file is an assembly (absolute paths here start with "/" too).
            string[] assemblies = args.Where(a => File.Exists(a) || !(a.StartsWith("/") || a.StartsWith("-"))).ToArray();
            string[] switches = args.Except(assemblies).ToArray();
            bool uninstall = switches.Any(a => IsSwitch(a, "u") || IsSwitch(a, "uninstall"));
            string[] parameters = switches.Where(a => !IsSwitch(a, "u") && !IsSwitch(a, "uninstall")).ToArray();
            if (assemblies.Length == 0)
            {
                Console.Error.WriteLine("Usage: InstallUtil [/u] [/Key=Value ...] Assembly.dll");
                return 1;
            }

            foreach (string path in assemblies)
            {
                Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(path));
                foreach (Type type in assembly.GetTypes().Where(IsRunInstaller))
                {
                    var installer = (Installer)Activator.CreateInstance(type);
                    installer.Context = new InstallContext(null, new string[0]);
                    foreach (string parameter in parameters)
                    {
                        int equals = parameter.IndexOf('=');
                        installer.Context.Parameters[equals < 0 ? parameter.Substring(1) : parameter.Substring(1, equals - 1)] =
                            equals < 0 ? "true" : parameter.Substring(equals + 1);
                    }
                    IDictionary state = new Hashtable();
                    try
                    {
                        Console.WriteLine((uninstall ? "Uninstalling " : "Installing ") + type.FullName + " from " + path);
                        if (uninstall)
                            installer.Uninstall(state);
                        else
                        {
                            installer.Install(state);
                            installer.Commit(state);
                        }
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(type.FullName + ": " + e);
                        if (!uninstall)
                        {
                            try
                            {
                                installer.Rollback(state);
                            }
                            catch (Exception rollback)
                            {
                                Console.Error.WriteLine("Rollback: " + rollback.Message);
                            }
                        }
                        return 1;
                    }
                }
            }
            Console.WriteLine(uninstall ? "The uninstall has completed." : "The install has completed.");
            return 0;
        }

        private static bool IsSwitch(string arg, string name)
        {
            return (arg.StartsWith("/") || arg.StartsWith("-")) && string.Equals(arg.Substring(1), name, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsRunInstaller(Type type)
        {
            var run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
            return type.IsPublic && !type.IsAbstract && typeof(Installer).IsAssignableFrom(type) && run != null && run.RunInstaller;
        }
    }
}
