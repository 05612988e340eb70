// Stand-in for PowerPoint's interop classes (COM, not served): only the members the parts of
// this repo use. A presentation opened from a file is read through LibreOffice (converted to PDF
// once, pages rendered by pdftoppm); a new presentation is written as .pptx with
// DocumentFormat.OpenXml and converted by LibreOffice when another format is asked for.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSlideLayout
    {
        ppLayoutTitle = 1,
        ppLayoutText = 2,
        ppLayoutTitleOnly = 11,
        ppLayoutBlank = 12
    }

    public enum PpSaveAsFileType
    {
        ppSaveAsPresentation = 1,
        ppSaveAsDefault = 11,
        ppSaveAsOpenXMLPresentation = 24,
        ppSaveAsPDF = 32
    }

    public class Application
    {
        public Application()
        {
            Presentations = new Presentations(this);
        }

        public Presentations Presentations { get; private set; }

        /// <summary>The stand-in answers as the PowerPoint version whose interop it mirrors.</summary>
        public string Version
        {
            get { return "16.0"; }
        }

        public void Quit()
        {
            foreach (Presentation presentation in new List<Presentation>(Presentations.Items))
            {
                presentation.Close();
            }
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Presentations
    {
        private readonly Application _application;
        internal readonly List<Presentation> Items = new List<Presentation>();

        internal Presentations(Application application)
        {
            _application = application;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            if (!File.Exists(FileName))
            {
                throw new COMException("PowerPoint could not find " + FileName);
            }
            if (!Tools.IsPresentationPackage(FileName))
            {
                throw new COMException("PowerPoint cannot open " + FileName + ": not a presentation file");
            }
            Presentation presentation = new Presentation(this, Path.GetFullPath(FileName));
            Items.Add(presentation);
            return presentation;
        }

        public Presentation Open2007(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue, MsoTriState OpenAndRepair = MsoTriState.msoFalse)
        {
            return Open(FileName, ReadOnly, Untitled, WithWindow);
        }

        public Presentation Add(MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            Presentation presentation = new Presentation(this, null);
            Items.Add(presentation);
            return presentation;
        }
    }

    public class Presentation
    {
        private readonly Presentations _owner;
        private readonly string _sourcePath;
        private readonly string _workDir = Path.Combine(Path.GetTempPath(), "ppt-standin-" + Guid.NewGuid().ToString("N"));
        private string _pdf;
        private bool _changed;

        internal Presentation(Presentations owner, string sourcePath)
        {
            _owner = owner;
            _sourcePath = sourcePath;
            Slides = new Slides(this);
            if (sourcePath != null)
            {
                int pages = OfficeStandIn.OfficeTools.PdfPageCount(Pdf());
                for (int i = 0; i < pages; i++)
                {
                    Slides.Items.Add(new Slide(this));
                }
            }
        }

        public Slides Slides { get; private set; }

        public string FullName
        {
            get { return _sourcePath ?? string.Empty; }
        }

        internal void Changed()
        {
            _changed = true;
            _pdf = null;
        }

        /// <summary>The presentation as PDF (made once per state), for page counts and exports.</summary>
        internal string Pdf()
        {
            if (_pdf == null)
            {
                string source = _sourcePath;
                if (source == null || _changed)
                {
                    source = Path.Combine(_workDir, "deck" + Guid.NewGuid().ToString("N") + ".pptx");
                    Directory.CreateDirectory(_workDir);
                    PptxWriter.Write(this, source);
                }
                _pdf = OfficeStandIn.OfficeTools.Convert(source, "pdf", Path.Combine(_workDir, Guid.NewGuid().ToString("N")));
            }
            return _pdf;
        }

        public void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed)
        {
            string target = Path.GetFullPath(FileName);
            string format;
            switch (FileFormat)
            {
                case PpSaveAsFileType.ppSaveAsPresentation: format = "ppt"; break;
                case PpSaveAsFileType.ppSaveAsOpenXMLPresentation: format = "pptx"; break;
                case PpSaveAsFileType.ppSaveAsPDF: format = "pdf"; break;
                default:
                    format = Path.GetExtension(target).TrimStart('.').ToLowerInvariant();
                    if (format.Length == 0) format = "pptx";
                    break;
            }
            string source = _sourcePath;
            if (source == null || _changed)
            {
                Directory.CreateDirectory(_workDir);
                source = Path.Combine(_workDir, Path.GetFileNameWithoutExtension(target) + ".pptx");
                PptxWriter.Write(this, source);
                if (format == "pptx")
                {
                    File.Copy(source, target, true);
                    return;
                }
            }
            string converted = OfficeStandIn.OfficeTools.Convert(source, format, Path.Combine(_workDir, Guid.NewGuid().ToString("N")));
            File.Copy(converted, target, true);
        }

        /// <summary>Writes the presentation as PDF (all slides); XPS is not available.</summary>
        public void ExportAsFixedFormat(string Path, PpFixedFormatType FixedFormatType, PpFixedFormatIntent Intent = PpFixedFormatIntent.ppFixedFormatIntentScreen,
            MsoTriState FrameSlides = MsoTriState.msoFalse, PpPrintHandoutOrder HandoutOrder = PpPrintHandoutOrder.ppPrintHandoutVerticalFirst,
            PpPrintOutputType OutputType = PpPrintOutputType.ppPrintOutputSlides, MsoTriState PrintHiddenSlides = MsoTriState.msoFalse,
            PrintRange PrintRange = null, PpPrintRangeType RangeType = PpPrintRangeType.ppPrintAll, string SlideShowName = "",
            bool IncludeDocProperties = false, bool KeepIRMSettings = true, bool DocStructureTags = true, bool BitmapMissingFonts = true,
            bool UseISO19005_1 = false, object ExternalExporter = null)
        {
            if (FixedFormatType != PpFixedFormatType.ppFixedFormatTypePDF)
            {
                throw new System.Runtime.InteropServices.COMException("Only PDF export is available.");
            }
            File.Copy(Pdf(), System.IO.Path.GetFullPath(Path), true);
        }

        public void Close()
        {
            _owner.Items.Remove(this);
            if (Directory.Exists(_workDir))
            {
                Directory.Delete(_workDir, true);
            }
        }
    }

    public class Slides
    {
        private readonly Presentation _presentation;
        internal readonly List<Slide> Items = new List<Slide>();

        internal Slides(Presentation presentation)
        {
            _presentation = presentation;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>Slides are numbered from 1.</summary>
        public Slide this[int index]
        {
            get { return Items[index - 1]; }
        }

        public Slide Add(int Index, PpSlideLayout Layout)
        {
            Slide slide = new Slide(_presentation);
            Items.Insert(Index - 1, slide);
            _presentation.Changed();
            return slide;
        }
    }

    public class Slide
    {
        private readonly Presentation _presentation;

        internal Slide(Presentation presentation)
        {
            _presentation = presentation;
            Shapes = new Shapes(presentation);
        }

        public Shapes Shapes { get; private set; }

        public int SlideIndex
        {
            get { return _presentation.Slides.Items.IndexOf(this) + 1; }
        }

        /// <summary>Exports the slide as a picture (filter "jpg"/"jpeg", "png", "bmp" or "gif").</summary>
        public void Export(string FileName, string FilterName, int ScaleWidth = 0, int ScaleHeight = 0)
        {
            string filter = (FilterName ?? "png").ToLowerInvariant();
            string pdf = _presentation.Pdf();
            if (filter == "jpg" || filter == "jpeg" || filter == "png")
            {
                Tools.RenderPage(pdf, SlideIndex, FileName, filter != "png");
                return;
            }
            string png = FileName + ".tmp.png";
            Tools.RenderPage(pdf, SlideIndex, png, false);
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(png))
            {
                image.Save(FileName, filter == "gif" ? System.Drawing.Imaging.ImageFormat.Gif : System.Drawing.Imaging.ImageFormat.Bmp);
            }
            File.Delete(png);
        }
    }

    public class Shapes
    {
        private readonly Presentation _presentation;
        internal readonly List<Shape> Items = new List<Shape>();

        internal Shapes(Presentation presentation)
        {
            _presentation = presentation;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>Adds a picture; a width or height of -1 keeps the picture's own size.</summary>
        public Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1, float Height = -1)
        {
            byte[] data = File.ReadAllBytes(FileName);
            float ownWidth, ownHeight;
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(data)))
            {
                ownWidth = image.Width * 72f / image.HorizontalResolution;
                ownHeight = image.Height * 72f / image.VerticalResolution;
            }
            Shape shape = new Shape(_presentation, data, Path.GetExtension(FileName), ownWidth, ownHeight)
            {
                Left = Left,
                Top = Top,
                Width = Width < 0 ? ownWidth : Width,
                Height = Height < 0 ? ownHeight : Height
            };
            Items.Add(shape);
            _presentation.Changed();
            return shape;
        }
    }

    public class Shape
    {
        private readonly Presentation _presentation;
        private readonly float _ownWidth;
        private readonly float _ownHeight;

        internal Shape(Presentation presentation, byte[] picture, string extension, float ownWidth, float ownHeight)
        {
            _presentation = presentation;
            Picture = picture;
            Extension = extension;
            _ownWidth = ownWidth;
            _ownHeight = ownHeight;
        }

        internal byte[] Picture { get; private set; }
        internal string Extension { get; private set; }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        public void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft)
        {
            float height = (RelativeToOriginalSize == MsoTriState.msoTrue ? _ownHeight : Height) * Factor;
            Top += Anchor(Height - height, fScale);
            Height = height;
            _presentation.Changed();
        }

        public void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft)
        {
            float width = (RelativeToOriginalSize == MsoTriState.msoTrue ? _ownWidth : Width) * Factor;
            Left += Anchor(Width - width, fScale);
            Width = width;
            _presentation.Changed();
        }

        private static float Anchor(float shrink, MsoScaleFrom from)
        {
            switch (from)
            {
                case MsoScaleFrom.msoScaleFromMiddle: return shrink / 2;
                case MsoScaleFrom.msoScaleFromBottomRight: return shrink;
                default: return 0;
            }
        }
    }
}
