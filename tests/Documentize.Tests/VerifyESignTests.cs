using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace Documentize.Tests
{
    /// <summary>Runs the verify-esign plugin as a process (it targets current .NET) on PDFs made here.</summary>
    public class VerifyESignTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "verify-esign-" + Guid.NewGuid().ToString("N"));
        string InputDir => Path.Combine(dir, "in");
        string OutputDir => Path.Combine(dir, "out");

        static string PluginDll
        {
            get
            {
                string here = Path.GetDirectoryName(typeof(VerifyESignTests).Assembly.Location);
                return Path.GetFullPath(Path.Combine(here, "../../../../../041_Documentize/bin/Release/net10.0/Documentize.VerifyESign.dll"));
            }
        }

        public VerifyESignTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        (int code, string stdout, string stderr) Run(string stdin, string workDir, params string[] args)
        {
            var psi = new ProcessStartInfo("dotnet", "\"" + PluginDll + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = workDir ?? dir,
            };
            psi.EnvironmentVariables["PLUGIN_INPUT_DIR"] = InputDir;
            psi.EnvironmentVariables["PLUGIN_OUTPUT_DIR"] = OutputDir;
            using (var p = Process.Start(psi))
            {
                if (stdin != null) p.StandardInput.Write(stdin);
                p.StandardInput.Close();
                var so = p.StandardOutput.ReadToEndAsync();
                var se = p.StandardError.ReadToEndAsync();
                Assert.True(p.WaitForExit(120000), "plugin did not finish");
                return (p.ExitCode, so.Result, se.Result);
            }
        }

        void PutInput(string taskId, byte[] pdf)
        {
            Directory.CreateDirectory(Path.Combine(InputDir, taskId));
            File.WriteAllBytes(Path.Combine(InputDir, taskId, "doc.pdf"), pdf);
        }

        string Result(string taskId) => File.ReadAllText(Path.Combine(OutputDir, taskId, "verify_result.json"));

        static string Base64Task(string id) => Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"ID\":\"" + id + "\"}"));

        [Fact]
        public void SignedDocumentIsReportedValid()
        {
            PutInput("t1", SignedPdf.Make(dir, false));
            var r = Run(null, null, Base64Task("t1"));
            Assert.Equal(0, r.code);
            string json = Result("t1");
            Assert.Contains("\"IsValid\": true", json);
            Assert.Contains("All signatures are valid", json);
            Assert.Contains("Signature1", json);
            Assert.True(File.Exists(Path.Combine(OutputDir, "t1", "t1.json")));
        }

        [Fact]
        public void ChangedSignedBytesAreReportedInvalid()
        {
            PutInput("t2", SignedPdf.Make(dir, true));
            Assert.Equal(0, Run(null, null, Base64Task("t2")).code);
            string json = Result("t2");
            Assert.Contains("\"IsValid\": false", json);
            Assert.Contains("Signature \\u0027Signature1\\u0027 is invalid", json);
        }

        [Fact]
        public void UnsignedDocumentOnTheCommandLine()
        {
            PutInput("t3", SignedPdf.Unsigned());
            Assert.Equal(0, Run(null, null, "--task-id", "t3").code);
            string json = Result("t3");
            Assert.Contains("\"IsValid\": false", json);
            Assert.Contains("Document is not signed!", json);
        }

        [Fact]
        public void PoolAnswersEachLine()
        {
            PutInput("p1", SignedPdf.Make(dir, false));
            // p2 has no input folder, so it fails; the malformed line is skipped; p1 still runs
            var r = Run("p2 " + Base64Task("p2") + "\nbadline\np1 " + Base64Task("p1") + "\n", null, "--pool");
            Assert.Equal(0, r.code);
            Assert.Equal(new[] { "READY", "FAIL:p2", "DONE:p1" }, Array.ConvertAll(r.stdout.Trim().Split('\n'), l => string.Join(":", l.Split(':'), 0, Math.Min(2, l.Split(':').Length))));
            Assert.Contains("All signatures are valid", Result("p1"));
        }

        [Fact]
        public void ALicenceFileIsRefused()
        {
            File.WriteAllText(Path.Combine(dir, "documentize.lic"), "<License/>");
            PutInput("t4", SignedPdf.Unsigned());
            var r = Run(null, dir, Base64Task("t4"));
            Assert.NotEqual(0, r.code);
            Assert.Contains("license is not valid", r.stderr);
            Assert.False(Directory.Exists(Path.Combine(OutputDir, "t4")));
        }
    }

    /// <summary>Minimal PDFs with one signature field, signed by openssl (detached CMS).</summary>
    static class SignedPdf
    {
        const int ContentsHexLength = 16384;

        public static byte[] Unsigned() => Build(false).Item1;

        static Tuple<byte[], int, int> Build(bool signed)
        {
            var sb = new StringBuilder();
            var offsets = new int[6];
            sb.Append("%PDF-1.7\n");
            Action<int, string> obj = (n, body) => { offsets[n] = sb.Length; sb.Append(n + " 0 obj\n" + body + "\nendobj\n"); };
            obj(1, signed ? "<< /Type /Catalog /Pages 2 0 R /AcroForm << /Fields [4 0 R] /SigFlags 3 >> >>" : "<< /Type /Catalog /Pages 2 0 R >>");
            obj(2, "<< /Type /Pages /Kids [3 0 R] /Count 1 >>");
            obj(3, signed ? "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 200] /Annots [4 0 R] >>" : "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 200] >>");
            obj(4, "<< /Type /Annot /Subtype /Widget /FT /Sig /T (Signature1) /Rect [0 0 0 0] /P 3 0 R /V 5 0 R /F 132 >>");
            int contentsStart = 0;
            offsets[5] = sb.Length;
            sb.Append("5 0 obj\n<< /Type /Sig /Filter /Adobe.PPKLite /SubFilter /adbe.pkcs7.detached /ByteRange [0 ########## ########## ##########] /Contents ");
            contentsStart = sb.Length;
            sb.Append("<" + new string('0', ContentsHexLength) + ">");
            int contentsEnd = sb.Length;
            sb.Append(" >>\nendobj\n");
            int xref = sb.Length;
            sb.Append("xref\n0 6\n0000000000 65535 f \n");
            for (int i = 1; i <= 5; i++) sb.Append(offsets[i].ToString("D10") + " 00000 n \n");
            sb.Append("trailer\n<< /Size 6 /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            string text = sb.ToString();
            int total = text.Length;
            string Num(int v) => v.ToString().PadRight(10);
            int first = text.IndexOf("##########");
            text = text.Substring(0, first) + Num(contentsStart) + " " + Num(contentsEnd) + " " + Num(total - contentsEnd) + text.Substring(first + 32);
            return Tuple.Create(Encoding.ASCII.GetBytes(text), contentsStart, contentsEnd);
        }

        public static byte[] Make(string dir, bool tamper)
        {
            var built = Build(true);
            byte[] pdf = built.Item1;
            int start = built.Item2, end = built.Item3;
            var signedBytes = new byte[start + pdf.Length - end];
            Array.Copy(pdf, 0, signedBytes, 0, start);
            Array.Copy(pdf, end, signedBytes, start, pdf.Length - end);
            string data = Path.Combine(dir, "data.bin"), key = Path.Combine(dir, "key.pem"), cert = Path.Combine(dir, "cert.pem"), sig = Path.Combine(dir, "sig.der");
            File.WriteAllBytes(data, signedBytes);
            if (!File.Exists(cert))
                OpenSsl("req -x509 -newkey rsa:2048 -nodes -keyout \"" + key + "\" -out \"" + cert + "\" -subj /CN=verify-esign-test -days 2");
            OpenSsl("cms -sign -binary -in \"" + data + "\" -signer \"" + cert + "\" -inkey \"" + key + "\" -outform DER -out \"" + sig + "\"");
            string hex = BitConverter.ToString(File.ReadAllBytes(sig)).Replace("-", "");
            byte[] hexBytes = Encoding.ASCII.GetBytes(hex);
            Array.Copy(hexBytes, 0, pdf, start + 1, hexBytes.Length);
            if (tamper)
            {
                int at = Encoding.ASCII.GetString(pdf).IndexOf("/MediaBox [0 0 200 200]") + 16;
                pdf[at] = (byte)'3'; // the page box becomes 300 wide after signing
            }
            return pdf;
        }

        static void OpenSsl(string args)
        {
            var psi = new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("openssl " + args + ": " + err);
            }
        }
    }
}
