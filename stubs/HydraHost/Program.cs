// Stand-in for a Hydra host application (not in the repo). It does the host's part for a plug-in
// module: loads the module, creates its [ModuleController] class, creates a [Plugin] class by name
// and calls methods of the plug-in's host interfaces (those derived from IHYCrossPlatformInterface),
// printing each result.
//   HydraHost <module.dll>                                       lists the module's plug-ins
//   HydraHost <module.dll> <Plugin> <Method> [args] [-- <Method> [args]]...
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;

namespace HydraHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1 && args.Length < 3)
            {
                Console.Error.WriteLine("usage: HydraHost <module.dll> [<Plugin> <Method> [args] [-- <Method> [args]]...]");
                return 2;
            }
            Assembly module = Assembly.LoadFrom(Path.GetFullPath(args[0]));
            Type[] types = module.GetTypes();
            Type controllerType = types.FirstOrDefault(t => t.IsDefined(typeof(ModuleControllerAttribute), false));
            using (var controller = controllerType == null ? null : (IDisposable)Activator.CreateInstance(controllerType))
            {
                Type[] plugins = types.Where(t => t.IsDefined(typeof(PluginAttribute), false)).ToArray();
                if (args.Length == 1)
                {
                    foreach (Type t in plugins)
                        Console.WriteLine(t.Name + (t.IsDefined(typeof(NonVisualPluginAttribute), false) ? " (non-visual)" : "")
                            + ": " + string.Join(", ", HostInterfaces(t).Select(i => i.Name)));
                    return 0;
                }
                Type pluginType = plugins.FirstOrDefault(t => t.Name == args[1] || t.FullName == args[1]);
                if (pluginType == null)
                {
                    Console.Error.WriteLine("The module has no plug-in " + args[1]);
                    return 2;
                }
                using (var plugin = (IComponent)Activator.CreateInstance(pluginType))
                {
                    foreach (List<string> call in Calls(args.Skip(2)))
                    {
                        MethodInfo method;
                        object result = Invoke(plugin, call[0], call.Skip(1).ToArray(), out method);
                        Console.WriteLine(method.ReturnType == typeof(void) ? call[0] + " done" : call[0] + " = " + (result == null ? "null" : result is Array a
                            ? string.Join(", ", a.Cast<object>()) : Convert.ToString(result, CultureInfo.InvariantCulture)));
                    }
                }
            }
            return 0;
        }

        private static IEnumerable<Type> HostInterfaces(Type pluginType)
        {
            return pluginType.GetInterfaces().Where(i => i != typeof(IHYCrossPlatformInterface) && typeof(IHYCrossPlatformInterface).IsAssignableFrom(i));
        }

        private static IEnumerable<List<string>> Calls(IEnumerable<string> args)
        {
            var call = new List<string>();
            foreach (string a in args)
            {
                if (a == "--")
                {
                    if (call.Count > 0) yield return call;
                    call = new List<string>();
                }
                else
                    call.Add(a);
            }
            if (call.Count > 0) yield return call;
        }

        private static object Invoke(object plugin, string name, string[] values, out MethodInfo method)
        {
            foreach (Type i in HostInterfaces(plugin.GetType()))
            {
                foreach (MethodInfo m in i.GetMethods())
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != name || ps.Length != values.Length)
                        continue;
                    method = m;
                    var actual = new object[ps.Length];
                    for (int n = 0; n < ps.Length; n++)
                        actual[n] = Convert.ChangeType(values[n], ps[n].ParameterType, CultureInfo.InvariantCulture);
                    try
                    {
                        return m.Invoke(plugin, actual);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            }
            throw new MissingMethodException("The plug-in's host interfaces have no " + name + " with " + values.Length + " arguments.");
        }
    }
}
