// Stand-in for the presentation library "Aspose.Slides": presentations, slides, shapes' text,
// slide pictures and saving. A presentation is a list of slides, each taken from a loaded .pptx
// deck; decks in other formats are turned into .pptx by LibreOffice headless. Saving keeps and
// orders the slides of the deck (copying in those of other decks) with DocumentFormat.OpenXml and
// converts with LibreOffice; PDF pages and slide pictures come from LibreOffice's PDF of the deck
// and poppler-utils.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using OfficeStandIn;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides
{
    public enum LoadFormat
    {
        Auto = 0,
        Ppt = 1,
        Pptx = 2,
        Odp = 6,
    }

    public enum SlideSizeScaleType
    {
        DoNotScale = 0,
        EnsureFit = 1,
        Maximize = 2,
    }

    public class InvalidPasswordException : Exception
    {
        public InvalidPasswordException(string message) : base(message) { }
    }

    public class PptxReadException : Exception
    {
        public PptxReadException(string message) : base(message) { }
    }

    public class LoadOptions
    {
        public LoadFormat LoadFormat { get; set; }
        public bool OnlyLoadDocumentProperties { get; set; }
        public string DefaultAsianFont { get; set; }
        public string DefaultRegularFont { get; set; }
    }

    /// <summary>A loaded .pptx file and, on demand, LibreOffice's PDF of it (one page per slide).</summary>
    internal class Deck
    {
        internal readonly byte[] Data;
        string _dir;
        string _pdf;
        List<uint> _slideIds;

        internal Deck(byte[] data)
        {
            Data = data;
        }

        ~Deck()
        {
            OfficeTools.DeleteDir(_dir);
        }

        internal string Dir
        {
            get
            {
                if (_dir == null) _dir = OfficeTools.NewTempDir();
                return _dir;
            }
        }

        internal string Pdf()
        {
            if (_pdf != null) return _pdf;
            string input = Path.Combine(Dir, "deck.pptx");
            File.WriteAllBytes(input, Data);
            _pdf = OfficeTools.Convert(input, "pdf:impress_pdf_Export", Dir);
            return _pdf;
        }

        internal PresentationDocument Open()
        {
            return PresentationDocument.Open(new MemoryStream(Data, false), false);
        }

        internal List<uint> SlideIds
        {
            get
            {
                if (_slideIds == null)
                {
                    using (var doc = Open())
                    {
                        var list = doc.PresentationPart.Presentation.SlideIdList;
                        _slideIds = list == null ? new List<uint>() : list.Elements<P.SlideId>().Select(s => s.Id.Value).ToList();
                    }
                }
                return _slideIds;
            }
        }

        internal SizeF SlideSize()
        {
            using (var doc = Open())
            {
                var sz = doc.PresentationPart.Presentation.SlideSize;
                if (sz == null) return new SizeF(720, 540);
                return new SizeF(sz.Cx.Value / 12700f, sz.Cy.Value / 12700f);
            }
        }

        /// <summary>
        /// The deck with only the given slides (in this order) as .pptx bytes. Slides of other decks
        /// are copied in with their pictures and other parts, on this deck's layout of the same type.
        /// </summary>
        internal byte[] Keep(IList<Slide> slides, SizeF? size)
        {
            var ms = new MemoryStream();
            ms.Write(Data, 0, Data.Length);
            ms.Position = 0;
            using (var doc = PresentationDocument.Open(ms, true))
            {
                var part = doc.PresentationPart;
                var list = part.Presentation.SlideIdList ?? part.Presentation.AppendChild(new P.SlideIdList());
                var ids = list.Elements<P.SlideId>().ToList();
                var own = slides.Where(s => s.Deck == this).Select(s => s.Index).ToList();
                if (own.Distinct().Count() != own.Count)
                    throw new NotSupportedException("A slide cannot be saved twice in one presentation file.");
                foreach (var id in ids) id.Remove();
                uint next = ids.Select(id => id.Id.Value).DefaultIfEmpty(255u).Max() + 1;
                var layouts = part.SlideMasterParts.SelectMany(m => m.SlideLayoutParts).ToList();
                foreach (var s in slides)
                {
                    if (s.Deck == this) { list.AppendChild(ids[s.Index]); continue; }
                    using (var from = s.Deck.Open())
                    {
                        var src = (SlidePart)from.PresentationPart.GetPartById(from.PresentationPart.Presentation.SlideIdList.Elements<P.SlideId>().ElementAt(s.Index).RelationshipId);
                        var copy = part.AddNewPart<SlidePart>();
                        using (var data = src.GetStream()) copy.FeedData(data);
                        foreach (var r in src.Parts.Where(r => !(r.OpenXmlPart is SlideLayoutPart || r.OpenXmlPart is NotesSlidePart || r.OpenXmlPart is SlidePart)))
                            copy.AddPart(r.OpenXmlPart, r.RelationshipId);
                        foreach (var r in src.ExternalRelationships) copy.AddExternalRelationship(r.RelationshipType, r.Uri, r.Id);
                        foreach (var r in src.HyperlinkRelationships) copy.AddHyperlinkRelationship(r.Uri, r.IsExternal, r.Id);
                        string type = src.SlideLayoutPart.SlideLayout.Type?.InnerText;
                        copy.AddPart(layouts.FirstOrDefault(l => l.SlideLayout.Type?.InnerText == type) ?? layouts[0], src.GetIdOfPart(src.SlideLayoutPart));
                        list.AppendChild(new P.SlideId { Id = next++, RelationshipId = part.GetIdOfPart(copy) });
                    }
                }
                for (int i = 0; i < ids.Count; i++)
                {
                    if (own.Contains(i)) continue;
                    var slidePart = part.GetPartById(ids[i].RelationshipId.Value);
                    part.DeletePart(slidePart);
                }
                if (size.HasValue)
                {
                    var sz = part.Presentation.SlideSize;
                    if (sz != null)
                    {
                        sz.Cx = (int)Math.Round(size.Value.Width * 12700);
                        sz.Cy = (int)Math.Round(size.Value.Height * 12700);
                        sz.Type = null;
                    }
                }
                part.Presentation.Save();
            }
            return ms.ToArray();
        }
    }

    public class Presentation : IDisposable
    {
        internal readonly Deck Deck;
        internal readonly SlideCollection SlideList;
        readonly SlideSize _slideSize;

        public Presentation()
        {
            // A new presentation has one empty slide: LibreOffice makes it from a one-page
            // flat OpenDocument presentation.
            string dir = OfficeTools.NewTempDir();
            try
            {
                string fodp = Path.Combine(dir, "new.fodp");
                File.WriteAllText(fodp,
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                    "<office:document xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" " +
                    "xmlns:draw=\"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0\" office:version=\"1.2\" " +
                    "office:mimetype=\"application/vnd.oasis.opendocument.presentation\">" +
                    "<office:body><office:presentation><draw:page draw:name=\"page1\"/></office:presentation></office:body></office:document>",
                    new UTF8Encoding(false));
                Deck = new Deck(File.ReadAllBytes(OfficeTools.Convert(fodp, "pptx:Impress MS PowerPoint 2007 XML", dir)));
            }
            finally
            {
                OfficeTools.DeleteDir(dir);
            }
            SlideList = new SlideCollection(this, Deck);
            _slideSize = new SlideSize(Deck.SlideSize());
        }

        public Presentation(string file) : this(file, null)
        {
        }

        public Presentation(string file, LoadOptions loadOptions)
        {
            if (!File.Exists(file)) throw new FileNotFoundException("The presentation file was not found.", file);
            Deck = Load(File.ReadAllBytes(file), Path.GetExtension(file).TrimStart('.').ToLowerInvariant(), loadOptions);
            SlideList = new SlideCollection(this, Deck);
            _slideSize = new SlideSize(Deck.SlideSize());
        }

        public Presentation(Stream stream) : this(stream, null)
        {
        }

        public Presentation(Stream stream, LoadOptions loadOptions)
        {
            Deck = Load(OfficeTools.ReadAll(stream), null, loadOptions);
            SlideList = new SlideCollection(this, Deck);
            _slideSize = new SlideSize(Deck.SlideSize());
        }

        static Deck Load(byte[] data, string ext, LoadOptions options)
        {
            string marker = Encoding.Unicode.GetString(data.Length > 0 ? data : new byte[0]);
            if (marker.Contains("EncryptedPackage") || marker.Contains("EncryptedSummary"))
                throw new InvalidPasswordException("The presentation is encrypted: a password is needed to open it.");
            string sniff = OfficeTools.SniffExtension(data, "zip");
            if (sniff == "zip")
            {
                string head = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 200));
                if (!head.Contains("mimetypeapplication/vnd.oasis.opendocument"))
                {
                    try
                    {
                        new Deck(data).SlideIds.Count.ToString();
                        return new Deck(data);
                    }
                    catch (Exception e)
                    {
                        throw new PptxReadException("The file cannot be read as a presentation: " + e.Message);
                    }
                }
                ext = "odp";
            }
            else if (sniff == null) ext = "ppt";
            string dir = OfficeTools.NewTempDir();
            try
            {
                string input = Path.Combine(dir, "deck." + (string.IsNullOrEmpty(ext) || ext == "dps" || ext == "pps" ? "ppt" : ext));
                File.WriteAllBytes(input, data);
                string outDir = Path.Combine(dir, "out");
                Directory.CreateDirectory(outDir);
                string pptx;
                try
                {
                    pptx = OfficeTools.Convert(input, "pptx:Impress MS PowerPoint 2007 XML", outDir);
                }
                catch (InvalidOperationException e)
                {
                    throw new PptxReadException("The file cannot be read as a presentation. " + e.Message);
                }
                return new Deck(File.ReadAllBytes(pptx));
            }
            finally
            {
                OfficeTools.DeleteDir(dir);
            }
        }

        public ISlideCollection Slides
        {
            get { return SlideList; }
        }

        public SlideSize SlideSize
        {
            get { return _slideSize; }
        }

        public MasterSlideCollection Masters
        {
            get { return new MasterSlideCollection(); }
        }

        public LayoutSlideCollection LayoutSlides
        {
            get { return new LayoutSlideCollection(); }
        }

        public void Dispose()
        {
        }

        // ---- Saving ----

        public void Save(string fname, Export.SaveFormat format)
        {
            using (var fs = new FileStream(fname, FileMode.Create, FileAccess.Write))
                Save(fs, format);
        }

        public void Save(Stream stream, Export.SaveFormat format)
        {
            byte[] bytes = Bytes(SlideList.ToList(), format);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Saves only the listed slides (1-based numbers).</summary>
        public void Save(string fname, int[] slides, Export.SaveFormat format)
        {
            using (var fs = new FileStream(fname, FileMode.Create, FileAccess.Write))
                Save(fs, slides, format);
        }

        public void Save(Stream stream, int[] slides, Export.SaveFormat format)
        {
            var chosen = slides.Select(n =>
            {
                if (n < 1 || n > SlideList.Count) throw new ArgumentOutOfRangeException("slides", "There is no slide " + n + ".");
                return (Slide)SlideList[n - 1];
            }).ToList();
            byte[] bytes = Bytes(chosen, format);
            stream.Write(bytes, 0, bytes.Length);
        }

        byte[] Bytes(List<Slide> slides, Export.SaveFormat format)
        {
            var decks = slides.Select(s => s.Deck).Distinct().ToList();
            if (format == Export.SaveFormat.Pdf && slides.Count > 0 && !_slideSize.Changed)
            {
                // The pages are taken from each deck's PDF (made once per deck).
                if (decks.Count == 1 && slides.Count == decks[0].SlideIds.Count && slides.Select(s => s.Index).SequenceEqual(Enumerable.Range(0, slides.Count)))
                    return File.ReadAllBytes(decks[0].Pdf());
                string dir = OfficeTools.NewTempDir();
                try
                {
                    string outPdf = Path.Combine(dir, "out.pdf");
                    OfficeTools.PickPdfPages(slides.Select(s => new KeyValuePair<string, int>(s.Deck.Pdf(), s.Index + 1)).ToList(), outPdf);
                    return File.ReadAllBytes(outPdf);
                }
                finally
                {
                    OfficeTools.DeleteDir(dir);
                }
            }
            var deck = decks.Count > 0 ? decks[0] : Deck;
            bool whole = decks.Count < 2 && slides.Count == deck.SlideIds.Count && slides.Select(s => s.Index).SequenceEqual(Enumerable.Range(0, slides.Count));
            SizeF? size = _slideSize.Changed ? (SizeF?)_slideSize.Size : null;
            byte[] pptx = whole && size == null ? deck.Data : deck.Keep(slides, size);
            if (format == Export.SaveFormat.Pptx) return pptx;
            string target;
            switch (format)
            {
                case Export.SaveFormat.Ppt: target = "ppt:MS PowerPoint 97"; break;
                case Export.SaveFormat.Pdf: target = "pdf:impress_pdf_Export"; break;
                case Export.SaveFormat.Odp: target = "odp:impress8"; break;
                case Export.SaveFormat.Html: target = "html:impress_html_Export"; break;
                default: throw new NotSupportedException("Saving as " + format + " is not supported.");
            }
            string work = OfficeTools.NewTempDir();
            try
            {
                string input = Path.Combine(work, "deck.pptx");
                File.WriteAllBytes(input, pptx);
                return File.ReadAllBytes(OfficeTools.Convert(input, target, work));
            }
            finally
            {
                OfficeTools.DeleteDir(work);
            }
        }
    }

    public class SlideSize
    {
        SizeF _size;

        internal SlideSize(SizeF size)
        {
            _size = size;
        }

        internal bool Changed { get; private set; }

        /// <summary>Width and height in points.</summary>
        public SizeF Size
        {
            get { return _size; }
        }

        public void SetSize(float width, float height, SlideSizeScaleType scaleType)
        {
            _size = new SizeF(width, height);
            Changed = true;
        }
    }
}

namespace Aspose.Slides.Export
{
    public enum SaveFormat
    {
        Ppt = 0,
        Pdf = 1,
        Html = 13,
        Pptx = 3,
        Odp = 6,
    }
}
