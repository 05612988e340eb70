using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DorronixSrc.Tests
{
    /// <summary>
    /// Runs the conversion worker under the host stand-in: the host hands it the tasks through the
    /// pipe stand-in and prints every message the worker sends back.
    /// </summary>
    [Collection("worker")]
    public class WorkerTests : IDisposable
    {
        readonly string bin = Path.GetDirectoryName(typeof(WorkerTests).Assembly.Location);
        readonly string dir = Path.Combine(Path.GetTempPath(), "dorr" + Guid.NewGuid().ToString("N"));
        string Licence => Path.Combine(bin, "AppCer.config");

        public WorkerTests()
        {
            Directory.CreateDirectory(dir);
            // Any licence file lets the worker start; the libraries themselves accept no licence.
            File.WriteAllBytes(Licence, new byte[] { 1, 2, 3 });
        }

        public void Dispose()
        {
            File.Delete(Licence);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        string P(string name) => Path.Combine(dir, name);

        /// <summary>The messages the worker sent (notify and exit), in order.</summary>
        JObject[] Run(params JObject[] tasks)
        {
            File.WriteAllText(P("tasks.json"), new JArray(tasks).ToString());
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "KPipeHost.exe") + "\" \"" + P("tasks.json") + "\" \"" + Path.Combine(bin, "kdorronix.exe") + "\" 7")
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(120000));
                return output.Split('\n').Where(l => l.Trim().Length > 0).Select(JObject.Parse).ToArray();
            }
        }

        static JObject Result(JObject[] messages, int taskId)
            => messages.Single(m => m.Value<int>("task_id") == taskId && m["result"] != null);

        JObject TxtToPdf(string target) => new JObject
        {
            ["cmd"] = "txt_to_pdf", ["source_path"] = P("note.txt"), ["target_path"] = target, ["pages"] = new JArray(), ["password"] = ""
        };

        [Fact]
        public void ConvertTasksRunInOrderWithProgressResultsAndExit()
        {
            File.WriteAllText(P("note.txt"), "First line\nSecond line\n");
            Directory.CreateDirectory(P("img"));
            var messages = Run(
                TxtToPdf(P("note.pdf")),
                new JObject { ["cmd"] = "pdf_to_png", ["source_path"] = P("note.pdf"), ["target_path"] = P("img"), ["pages"] = new JArray(1), ["password"] = "", ["merge"] = 0 });

            Assert.Equal(1, Result(messages, 1).Value<int>("result"));
            Assert.StartsWith("%PDF", File.ReadAllText(P("note.pdf")).Substring(0, 4));
            Assert.Equal(1, Result(messages, 2).Value<int>("result"));
            Assert.NotEmpty(Directory.GetFiles(P("img"), "*.png"));
            Assert.Equal(new[] { 0, 90, 100 }, messages.Where(m => m.Value<int>("task_id") == 1 && m["progress"] != null).Select(m => m.Value<int>("progress")));
            Assert.True(messages.All(m => m.Value<int>("core_id") == 7));
            var exit = messages.Last();
            Assert.Equal("exit", exit.Value<string>("cmd"));
            Assert.Equal("", exit.Value<string>("error"));
        }

        [Fact]
        public void OperateTasksNeedTheLibrariesLicenceWhichIsRefused()
        {
            var messages = Run(new JObject { ["cmd"] = "pdf_merge", ["files"] = new JArray(P("a.pdf")), ["target_path"] = P("m.pdf") });
            var result = Result(messages, 1);
            Assert.Equal(0, result.Value<int>("result"));
            Assert.Contains("licen", result.Value<string>("error"));
            Assert.False(File.Exists(P("m.pdf")));
        }

        [Fact]
        public void UnknownCommandAndBadParametersFailPlainly()
        {
            var messages = Run(
                new JObject { ["cmd"] = "pdf_to_epub" },
                new JObject { ["cmd"] = "txt_to_pdf", ["source_path"] = P("note.txt") });
            Assert.Equal("no impliment.", Result(messages, 1).Value<string>("error"));
            Assert.Equal("param is incorrect.", Result(messages, 2).Value<string>("error"));
        }

        [Fact]
        public void HostRefusingAProgressMessageAbortsTheTask()
        {
            File.WriteAllText(P("note.txt"), "text");
            var task = TxtToPdf(P("note.pdf"));
            task["host_cancel"] = true;
            var messages = Run(task);
            var result = Result(messages, 1);
            Assert.Equal(0, result.Value<int>("result"));
            Assert.Equal("abort task.", result.Value<string>("error"));
            Assert.False(File.Exists(P("note.pdf")));
        }

        [Fact]
        public void WithoutTheLicenceFileNoTaskIsTaken()
        {
            File.Delete(Licence);
            File.WriteAllText(P("note.txt"), "text");
            var messages = Run(TxtToPdf(P("note.pdf")));
            Assert.Single(messages);
            Assert.Equal("exit", messages[0].Value<string>("cmd"));
            Assert.Equal("no license.", messages[0].Value<string>("error"));
            Assert.False(File.Exists(P("note.pdf")));
        }
    }

    [CollectionDefinition("worker", DisableParallelization = true)]
    public class WorkerCollection { }
}
