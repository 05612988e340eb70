using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml.Packaging;
using Xunit;

namespace PptOperation.Tests
{
    public class ProgramTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pptop-" + Guid.NewGuid().ToString("N"));

        public ProgramTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static int Run(params string[] args)
        {
            MethodInfo main = Assembly.Load("PptOperation").GetType("PptOperation.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                int ret = (int)main.Invoke(null, new object[] { args });
                Assert.Equal(ret.ToString(), output.ToString());
                return ret;
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        /// <summary>Makes a deck of one coloured page per colour (LibreOffice converts it to .pptx).</summary>
        private string MakeDeck(params string[] colours)
        {
            string pages = string.Concat(colours.Select((c, i) =>
                "<draw:page draw:name=\"p" + i + "\" draw:style-name=\"bg" + i + "\"/>"));
            string styles = string.Concat(colours.Select((c, i) =>
                "<style:style style:name=\"bg" + i + "\" style:family=\"drawing-page\"><style:drawing-page-properties draw:fill=\"solid\" draw:fill-color=\"#" + c + "\" presentation:background-visible=\"true\"/></style:style>"));
            string fodp = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><office:document xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" xmlns:style=\"urn:oasis:names:tc:opendocument:xmlns:style:1.0\" xmlns:draw=\"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0\" xmlns:presentation=\"urn:oasis:names:tc:opendocument:xmlns:presentation:1.0\" office:version=\"1.2\" office:mimetype=\"application/vnd.oasis.opendocument.presentation\">"
                + "<office:automatic-styles>" + styles + "</office:automatic-styles><office:body><office:presentation>" + pages + "</office:presentation></office:body></office:document>";
            string source = Path.Combine(_dir, "deck.fodp");
            File.WriteAllText(source, fodp);
            Process p = Process.Start(new ProcessStartInfo("soffice", "-env:UserInstallation=file://" + _dir + "/lo --headless --convert-to pptx --outdir \"" + _dir + "\" \"" + source + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            string deck = Path.Combine(_dir, "deck.pptx");
            Assert.True(File.Exists(deck));
            return deck;
        }

        [Fact]
        public void FlattensEachSlideIntoAPictureSlideInTheSameOrder()
        {
            string deck = MakeDeck("FF0000", "00FF00", "0000FF");
            string output = Path.Combine(_dir, "flat.pptx");

            Assert.Equal(3, Run(deck, output));

            using (PresentationDocument doc = PresentationDocument.Open(output, false))
            {
                List<SlidePart> slides = doc.PresentationPart.Presentation.SlideIdList.Elements<DocumentFormat.OpenXml.Presentation.SlideId>()
                    .Select(id => (SlidePart)doc.PresentationPart.GetPartById(id.RelationshipId)).ToList();
                Assert.Equal(3, slides.Count);
                string[] expected = { "R", "G", "B" };
                for (int i = 0; i < 3; i++)
                {
                    ImagePart image = slides[i].ImageParts.Single();
                    using (Stream s = image.GetStream())
                    using (Bitmap bitmap = new Bitmap(s))
                    {
                        Color c = bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2);
                        string dominant = c.R > 200 && c.G < 60 && c.B < 60 ? "R" : c.G > 200 && c.R < 60 && c.B < 60 ? "G" : c.B > 200 && c.R < 60 && c.G < 60 ? "B" : c.ToString();
                        Assert.Equal(expected[i], dominant);
                    }
                }
            }
        }

        [Fact]
        public void ArgumentAndInputErrorsGiveTheirCodes()
        {
            Assert.Equal(-2, Run("only-one"));
            Assert.Equal(-3, Run(Path.Combine(_dir, "missing.pptx"), Path.Combine(_dir, "out.pptx")));
            string bad = Path.Combine(_dir, "bad.pptx");
            File.WriteAllText(bad, "not a presentation");
            Assert.Equal(-1, Run(bad, Path.Combine(_dir, "out.pptx")));
            Assert.False(File.Exists(Path.Combine(_dir, "out.pptx")));
        }
    }
}
