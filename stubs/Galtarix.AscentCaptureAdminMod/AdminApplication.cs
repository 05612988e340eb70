// Stand-in for the capture system's Administration module, the host of menu plug-ins. As a
// program it loads a plug-in assembly, creates the plug-in class, hands it the AdminApplication
// object and sends it the menu action the user chose, as the real host does:
//   mono Galtarix.AscentCaptureAdminMod.exe <plug-in.dll> <plug-in class> [action] [argument]
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Galtarix.AscentCaptureAdminMod
{
    /// <summary>
    /// The host object a plug-in receives.
    /// </summary>
    public class AdminApplication
    {
        public string Version { get { return "stand-in"; } }
    }

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Galtarix.AscentCaptureAdminMod.exe <plug-in.dll> <plug-in class> [action] [argument]");
                return 2;
            }
            // As an installed capture system does, record where the capture binaries are.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Galtarix Image Products\Ascent Capture\3.0"))
            {
                if (key.GetValue("ExePath") == null) key.SetValue("ExePath", AppDomain.CurrentDomain.BaseDirectory);
            }
            Application.EnableVisualStyles();
            Assembly plugin = Assembly.LoadFrom(args[0]);
            Type type = plugin.GetType(args[1], true);
            object instance = Activator.CreateInstance(type);
            type.GetProperty("AdminApp").SetValue(instance, new AdminApplication(), null);
            short action = args.Length > 2 ? short.Parse(args[2]) : (short)15;
            object argument = args.Length > 3 ? args[3] : string.Empty;
            object[] callArgs = new object[] { action, argument, (short)0 };
            object result = type.GetMethod("ActionEvent").Invoke(instance, callArgs);
            Console.WriteLine("ActionEvent({0}) returned {1}, cancel={2}", action, result, callArgs[2]);
            return 0;
        }
    }
}
