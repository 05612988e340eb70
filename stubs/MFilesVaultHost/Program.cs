// Stand-in for the vault server that hosts a vault application (e.g. 042's installer): it builds
// an in-memory vault from a JSON description, loads the application from its assembly and runs
// the steps given, as the server and the admin client would, then prints the vault's state.
// Usage: MFilesVaultHost <app.dll> <vault.json> <step>...
//   steps: install | start | uninstall | dashboard | command:<ID> | tasks[:<minutes later>]
//          | broadcasts:<queue>
// vault.json: { "applications": [{"id","name","version"}], "eventHandlers": [{"type","description"}],
//   "namedValues": [{"type","namespace","values":{name:value}}], "taskQueues": [..],
//   "servers": [{"id","minutesAgo"}], "extensionMethods": {name: reply} }
// Package files (.mfappx) are looked up in the current directory.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MFiles.VAF;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFilesAPI;
using Newtonsoft.Json.Linq;

namespace MFilesVaultHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: MFilesVaultHost <app.dll> <vault.json> <step>...");
                return 2;
            }
            var appType = Assembly.LoadFrom(args[0]).GetTypes()
                .FirstOrDefault(t => typeof(VaultApplicationBase).IsAssignableFrom(t) && !t.IsAbstract);
            if (appType == null)
            {
                Console.Error.WriteLine("No vault application in " + args[0]);
                return 2;
            }
            var app = (VaultApplicationBase)Activator.CreateInstance(appType);
            var vault = Load(JObject.Parse(File.ReadAllText(args[1])));
            try
            {
                foreach (var step in args.Skip(2))
                    Run(app, vault, step);
            }
            catch (Exception ex)
            {
                Console.WriteLine("failed: " + (ex is TargetInvocationException t ? t.InnerException : ex).Message);
                Print(vault);
                return 1;
            }
            Print(vault);
            return 0;
        }

        static void Run(VaultApplicationBase app, Vault vault, string step)
        {
            Console.WriteLine("== " + step);
            string[] parts = step.Split(new[] { ':' }, 2);
            switch (parts[0])
            {
                case "install": app.Install(vault); break;
                case "start": app.Start(vault); break;
                case "uninstall": app.Uninstall(vault); break;
                case "dashboard":
                    var method = app.GetType().GetMethod("GetDashboardContent");
                    Console.WriteLine(method.Invoke(app, new object[] { new ConfigurationRequestContext(vault) }));
                    break;
                case "command":
                    var ops = app.ExecuteCommand(parts[1]);
                    Console.WriteLine("directives: " + ops.Directives.Count + ", dashboard refreshed: " + ops.DashboardRefreshed + ", node removed: " + ops.NodeRemoved);
                    break;
                case "tasks":
                    double minutes = parts.Length > 1 ? double.Parse(parts[1]) : 0;
                    Console.WriteLine("tasks run: " + app.ProcessTasks(DateTime.UtcNow.AddMinutes(minutes)));
                    break;
                case "broadcasts":
                    Console.WriteLine("broadcasts handled: " + app.ProcessBroadcasts(parts[1]));
                    break;
                default:
                    throw new ArgumentException("Unknown step '" + step + "'.");
            }
        }

        static Vault Load(JObject json)
        {
            var vault = new Vault();
            foreach (var a in json["applications"] ?? new JArray())
                vault.CustomApplicationManagementOperations.AddInstalledApplication(new CustomApplication
                { ID = (string)a["id"], Name = (string)a["name"], Version = (string)a["version"] });
            var handlers = new EventHandlers();
            foreach (var h in json["eventHandlers"] ?? new JArray())
                handlers.Add(-1, new MFilesAPI.EventHandler
                {
                    EventType = (MFEventHandlerType)Enum.Parse(typeof(MFEventHandlerType), (string)h["type"]),
                    Description = (string)h["description"],
                    Active = true
                });
            vault.ManagementOperations.SetEventHandlers(handlers);
            foreach (var nv in json["namedValues"] ?? new JArray())
            {
                var values = new NamedValues();
                foreach (var p in ((JObject)nv["values"]).Properties())
                    values[p.Name] = p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString();
                vault.NamedValueStorageOperations.SetNamedValues(
                    (MFNamedValueType)Enum.Parse(typeof(MFNamedValueType), (string)nv["type"]), (string)nv["namespace"], values);
            }
            foreach (var q in json["taskQueues"] ?? new JArray())
                vault.ApplicationTaskOperations.RegisterTaskQueue((string)q);
            foreach (var s in json["servers"] ?? new JArray())
                vault.ServerAttachments.Add(-1, new VaultServerAttachment
                { ServerID = (string)s["id"], LatestTimestamp = new Timestamp(DateTime.UtcNow.AddMinutes(-((double?)s["minutesAgo"] ?? 0))) });
            foreach (var m in ((JObject)json["extensionMethods"] ?? new JObject()).Properties())
            {
                string reply = m.Value.Type == JTokenType.String ? (string)m.Value : m.Value.ToString();
                vault.ExtensionMethodOperations.Register(m.Name, input => reply);
            }
            return vault;
        }

        static void Print(Vault vault)
        {
            Console.WriteLine("== vault");
            Console.WriteLine("applications: " + string.Join(", ", vault.CustomApplicationManagementOperations.GetCustomApplications()
                .Cast<CustomApplication>().Select(a => a.Name + " " + a.Version + " {" + a.ID + "}")));
            Console.WriteLine("event handlers: " + string.Join(", ", vault.ManagementOperations.GetEventHandlers()
                .Cast<MFilesAPI.EventHandler>().Select(h => h.Description)));
            foreach (string q in vault.ApplicationTaskOperations.GetTaskQueues())
            {
                var tasks = vault.ApplicationTaskOperations.FindTasks(q).ToList();
                var messages = vault.ApplicationTaskOperations.GetNewBroadcastMessages(q, "0").Cast<ApplicationBroadcastMessage>().ToList();
                Console.WriteLine("queue " + q + ": tasks [" + string.Join(", ", tasks.Select(t => t.TaskType + " " + t.State)) + "], broadcasts ["
                                  + string.Join(", ", messages.Select(m => m.BroadcastType)) + "]");
            }
        }
    }
}
