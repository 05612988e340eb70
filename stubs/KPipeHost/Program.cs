// Stand-in for the host of the conversion worker (033): listens on 127.0.0.1, starts the worker
// with the pipe name "<port>" and a core id, answers its messages and prints each of them as one
// JSON line. Usage: KPipeHost <tasks.json> <worker.exe> [core id]
//   tasks.json: an array of task objects (cmd and its parameters; task_id is numbered if absent).
//   "get_task" is answered with the next task, then with {"result":0} (no more work).
//   notify messages are answered {"result":1}; a task with "host_cancel": true gets {"result":0}
//   for its first progress message, which the worker reads as a cancel.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace KPipeHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: KPipeHost <tasks.json> <worker.exe> [core id]");
                return 2;
            }
            var tasks = new Queue<JObject>();
            int nextId = 1;
            foreach (JObject t in JArray.Parse(File.ReadAllText(args[0])))
            {
                if (t["task_id"] == null) t["task_id"] = nextId;
                nextId = t.Value<int>("task_id") + 1;
                tasks.Enqueue(t);
            }
            var cancelled = new HashSet<int>();
            var cancelTasks = new HashSet<int>();
            foreach (var t in tasks)
                if (t.Value<bool?>("host_cancel") == true) cancelTasks.Add(t.Value<int>("task_id"));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            string worker = Path.GetFullPath(args[1]);
            var info = new ProcessStartInfo(worker.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) && Type.GetType("Mono.Runtime") != null ? "mono" : worker)
            {
                UseShellExecute = false
            };
            info.Arguments = (info.FileName == "mono" ? "\"" + worker + "\" " : "") + port + " " + (args.Length > 2 ? args[2] : "1");
            using (var process = Process.Start(info))
            {
                var accept = listener.AcceptTcpClientAsync();
                while (!accept.Wait(200))
                {
                    if (process.HasExited)
                    {
                        Console.Error.WriteLine("The worker ended without connecting (exit code " + process.ExitCode + ").");
                        return process.ExitCode == 0 ? 1 : process.ExitCode;
                    }
                }
                using (var client = accept.Result)
                using (var stream = client.GetStream())
                {
                    string message;
                    while ((message = Read(stream)) != null)
                    {
                        JObject m = JObject.Parse(message);
                        string cmd = m.Value<string>("cmd");
                        JObject reply;
                        if (cmd == "get_task")
                        {
                            reply = tasks.Count > 0 ? tasks.Dequeue() : new JObject { ["result"] = 0, ["info"] = "no task" };
                        }
                        else
                        {
                            Console.WriteLine(m.ToString(Formatting.None));
                            int taskId = m.Value<int?>("task_id") ?? 0;
                            bool cancel = m["progress"] != null && cancelTasks.Contains(taskId) && cancelled.Add(taskId);
                            reply = new JObject { ["result"] = cancel ? 0 : 1, ["info"] = cancel ? "cancelled by the host" : "" };
                        }
                        Write(stream, reply.ToString(Formatting.None));
                    }
                }
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        static string Read(Stream stream)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) > 0) bytes.Add((byte)b);
            if (b < 0 && bytes.Count == 0) return null;
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        static void Write(Stream stream, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text + "\0");
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
