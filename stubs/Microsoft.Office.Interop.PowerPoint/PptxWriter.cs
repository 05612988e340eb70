// Stand-in helper for the PowerPoint interop stand-in: writes a presentation made with
// Presentations.Add (blank 4:3 slides holding pictures) as a .pptx with DocumentFormat.OpenXml.
using System.Globalization;
using System.IO;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;

namespace Microsoft.Office.Interop.PowerPoint
{
    internal static class PptxWriter
    {
        private const string Ns = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";
        private const string EmptyTree = "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>";
        private const long EmuPerPoint = 12700;

        public static void Write(Presentation presentation, string path)
        {
            if (presentation.FullName.Length > 0)
            {
                throw new COMException("This stand-in writes only presentations made with Presentations.Add");
            }
            using (PresentationDocument document = PresentationDocument.Create(path, PresentationDocumentType.Presentation))
            {
                PresentationPart main = document.AddPresentationPart();
                SlideMasterPart master = main.AddNewPart<SlideMasterPart>("rId1");
                SlideLayoutPart layout = master.AddNewPart<SlideLayoutPart>("rId1");
                layout.AddPart(master, "rId1");
                ThemePart theme = master.AddNewPart<ThemePart>("rId2");
                main.AddPart(theme, "rId2");

                StringBuilder ids = new StringBuilder();
                for (int i = 0; i < presentation.Slides.Count; i++)
                {
                    string slideId = "rId" + (10 + i);
                    SlidePart slidePart = main.AddNewPart<SlidePart>(slideId);
                    slidePart.AddPart(layout, "rId1");
                    StringBuilder pictures = new StringBuilder();
                    int shapeId = 2;
                    foreach (Shape shape in presentation.Slides[i + 1].Shapes.Items)
                    {
                        string pictureId = "rId" + shapeId;
                        ImagePart image = slidePart.AddImagePart(ImageType(shape.Extension), pictureId);
                        using (Stream stream = image.GetStream(FileMode.Create))
                        {
                            stream.Write(shape.Picture, 0, shape.Picture.Length);
                        }
                        pictures.AppendFormat(CultureInfo.InvariantCulture,
                            "<p:pic><p:nvPicPr><p:cNvPr id=\"{0}\" name=\"Picture {0}\"/><p:cNvPicPr><a:picLocks noChangeAspect=\"1\"/></p:cNvPicPr><p:nvPr/></p:nvPicPr>" +
                            "<p:blipFill><a:blip r:embed=\"{1}\"/><a:stretch><a:fillRect/></a:stretch></p:blipFill>" +
                            "<p:spPr><a:xfrm><a:off x=\"{2}\" y=\"{3}\"/><a:ext cx=\"{4}\" cy=\"{5}\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr></p:pic>",
                            shapeId, pictureId, (long)(shape.Left * EmuPerPoint), (long)(shape.Top * EmuPerPoint), (long)(shape.Width * EmuPerPoint), (long)(shape.Height * EmuPerPoint));
                        shapeId++;
                    }
                    Feed(slidePart, "<p:sld " + Ns + "><p:cSld><p:spTree>" + EmptyTree + pictures + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sld>");
                    ids.AppendFormat("<p:sldId id=\"{0}\" r:id=\"{1}\"/>", 256 + i, slideId);
                }

                Feed(main, "<p:presentation " + Ns + "><p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rId1\"/></p:sldMasterIdLst>" +
                    (ids.Length > 0 ? "<p:sldIdLst>" + ids + "</p:sldIdLst>" : string.Empty) +
                    "<p:sldSz cx=\"9144000\" cy=\"6858000\" type=\"screen4x3\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>");
                Feed(master, "<p:sldMaster " + Ns + "><p:cSld><p:spTree>" + EmptyTree + "</p:spTree></p:cSld>" +
                    "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>" +
                    "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rId1\"/></p:sldLayoutIdLst></p:sldMaster>");
                Feed(layout, "<p:sldLayout " + Ns + " type=\"blank\"><p:cSld name=\"Blank\"><p:spTree>" + EmptyTree + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>");
                Feed(theme, Theme());
            }
        }

        private static PartTypeInfo ImageType(string extension)
        {
            switch ((extension ?? string.Empty).ToLowerInvariant())
            {
                case ".png": return ImagePartType.Png;
                case ".bmp": return ImagePartType.Bmp;
                case ".gif": return ImagePartType.Gif;
                case ".tif":
                case ".tiff": return ImagePartType.Tiff;
                default: return ImagePartType.Jpeg;
            }
        }

        private static void Feed(OpenXmlPart part, string xml)
        {
            using (Stream stream = part.GetStream(FileMode.Create))
            {
                byte[] bytes = new UTF8Encoding(false).GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        private static string Theme()
        {
            StringBuilder colors = new StringBuilder();
            string[] names = { "dk1", "lt1", "dk2", "lt2", "accent1", "accent2", "accent3", "accent4", "accent5", "accent6", "hlink", "folHlink" };
            string[] values = { "000000", "FFFFFF", "1F497D", "EEECE1", "4F81BD", "C0504D", "9BBB59", "8064A2", "4BACC6", "F79646", "0000FF", "800080" };
            for (int i = 0; i < names.Length; i++)
            {
                colors.AppendFormat("<a:{0}><a:srgbClr val=\"{1}\"/></a:{0}>", names[i], values[i]);
            }
            string fill = "<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>";
            string line = "<a:ln w=\"9525\">" + fill + "</a:ln>";
            string effect = "<a:effectStyle><a:effectLst/></a:effectStyle>";
            string font = "<a:latin typeface=\"Calibri\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/>";
            return "<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Office\"><a:themeElements>" +
                "<a:clrScheme name=\"Office\">" + colors + "</a:clrScheme>" +
                "<a:fontScheme name=\"Office\"><a:majorFont>" + font + "</a:majorFont><a:minorFont>" + font + "</a:minorFont></a:fontScheme>" +
                "<a:fmtScheme name=\"Office\"><a:fillStyleLst>" + fill + fill + fill + "</a:fillStyleLst><a:lnStyleLst>" + line + line + line + "</a:lnStyleLst>" +
                "<a:effectStyleLst>" + effect + effect + effect + "</a:effectStyleLst><a:bgFillStyleLst>" + fill + fill + fill + "</a:bgFillStyleLst></a:fmtScheme>" +
                "</a:themeElements></a:theme>";
        }
    }
}
