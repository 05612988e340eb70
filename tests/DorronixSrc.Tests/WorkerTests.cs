using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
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

        /// <summary>A .pptx (made by LibreOffice) whose pages each hold a picture and one of the texts.</summary>
        string Deck(string name, params string[] texts)
        {
            File.WriteAllText(P(name + ".fodp"), "<?xml version=\"1.0\"?><office:document xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" xmlns:draw=\"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0\" xmlns:text=\"urn:oasis:names:tc:opendocument:xmlns:text:1.0\" xmlns:svg=\"urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0\" office:mimetype=\"application/vnd.oasis.opendocument.presentation\"><office:body><office:presentation>"
                + string.Concat(texts.Select(t => "<draw:page><draw:frame svg:x=\"2cm\" svg:y=\"2cm\" svg:width=\"10cm\" svg:height=\"2cm\"><draw:text-box><text:p>" + t + "</text:p></draw:text-box></draw:frame>"
                    + "<draw:frame svg:x=\"2cm\" svg:y=\"6cm\" svg:width=\"2cm\" svg:height=\"2cm\"><draw:image><office:binary-data>iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==</office:binary-data></draw:image></draw:frame></draw:page>"))
                + "</office:presentation></office:body></office:document>");
            using (var p = Process.Start(new ProcessStartInfo("soffice", "-env:UserInstallation=file://" + dir + "/lo --headless --convert-to pptx --outdir \"" + dir + "\" \"" + P(name + ".fodp") + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            { p.StandardOutput.ReadToEnd(); p.WaitForExit(); }
            return P(name + ".pptx");
        }

        [Fact]
        public void PptMergeJoinsTheDecksSlidesInOrderIntoOnePptx()
        {
            // Begins behind the libraries' licence activation, which the stand-ins refuse.
            var exe = System.Reflection.Assembly.LoadFrom(Path.Combine(bin, "kdorronix.exe"));
            var work = exe.GetType("Dorronix.Src.Operate.KOperateFactory").GetMethod("Create").Invoke(null, new[] {
                Activator.CreateInstance(exe.GetType("Dorronix.Src.Dispatch.KLogDispatcher")), Enum.Parse(exe.GetType("Dorronix.Src.Protocol.KCommandType"), "ppt_merge") });
            work.GetType().GetMethod("Process").Invoke(work, new object[] { 1, new JObject {
                ["cmd"] = "ppt_merge", ["files"] = new JArray(Deck("a", "Alpha one", "Alpha two"), Deck("b", "Beta one", "Beta two")), ["target_path"] = P("m.pptx") } });

            using (var doc = PresentationDocument.Open(P("m.pptx"), false))
            {
                var slides = doc.PresentationPart.Presentation.SlideIdList.Elements<SlideId>().Select(id => (SlidePart)doc.PresentationPart.GetPartById(id.RelationshipId)).ToList();
                Assert.Equal(new[] { "Alpha one", "Alpha two", "Beta one", "Beta two" }, slides.Select(s => s.Slide.InnerText));
                Assert.All(slides, s => Assert.Single(s.ImageParts));
            }
        }

        [Fact]
        public void PptToPdfKeepsTheSlidesAfterAMissingOne()
        {
            var messages = Run(
                new JObject { ["cmd"] = "pptx_to_pdf", ["source_path"] = Deck("d", "Alpha one", "Alpha two"), ["target_path"] = P("d.pdf"), ["pages"] = new JArray(1, 5, 2), ["password"] = "" },
                new JObject { ["cmd"] = "pdf_to_txt", ["source_path"] = P("d.pdf"), ["target_path"] = P("d.txt"), ["pages"] = new JArray(1, 2), ["password"] = "" });

            Assert.Equal(1, Result(messages, 1).Value<int>("result"));
            Assert.Equal(1, Result(messages, 2).Value<int>("result"));
            Assert.Equal(new[] { "Alpha one", "Alpha two" }, File.ReadAllLines(P("d.txt")).Select(l => l.Trim()).Where(l => l.Length > 0));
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
