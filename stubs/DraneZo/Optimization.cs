// Stand-in for the PDF library "DraneZo": resource optimisation. Streams are compressed by
// PDFsharp when saving; pictures are re-encoded as JPEG with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;

namespace DraneZo.Optimization
{
    public enum ImageEncoding { Unchanged, Jpeg, Flate, Jpeg2000 }

    public enum ImageCompressionVersion { None, Standard, Fast, Mixed, WPF }

    public sealed class ImageCompressionOptions
    {
        public bool CompressImages { get; set; }
        public int ImageQuality { get; set; } = 100;
        public bool ResizeImages { get; set; }
        public int MaxResolution { get; set; } = 300;
        public ImageEncoding Encoding { get; set; }
        public ImageCompressionVersion Version { get; set; }
        public bool RemovePrivateInfo { get; set; }
    }

    public sealed class OptimizationOptions
    {
        public bool AllowReusePageContent { get; set; }
        public bool LinkDuplcateStreams { get; set; }
        public bool RemoveUnusedObjects { get; set; }
        public bool RemoveUnusedStreams { get; set; }
        public bool SubsetFonts { get; set; }
        public bool UnembedFonts { get; set; }
        /// <summary>Drops the document information (author, title, ...) and the XMP metadata.</summary>
        public bool RemovePrivateInfo { get; set; }
        public ImageCompressionOptions ImageCompressionOptions { get; } = new ImageCompressionOptions();

        public static OptimizationOptions All()
        {
            var o = new OptimizationOptions { AllowReusePageContent = true, LinkDuplcateStreams = true, RemoveUnusedObjects = true, RemoveUnusedStreams = true, UnembedFonts = true };
            o.ImageCompressionOptions.CompressImages = true;
            return o;
        }
    }

    internal static class Optimizer
    {
        internal static void Run(Document doc, OptimizationOptions o)
        {
            doc.Pdf.Options.CompressContentStreams = true;
            doc.Pdf.Options.NoCompression = false;
            doc.Pdf.Options.FlateEncodeMode = PdfSharp.Pdf.PdfFlateEncodeMode.BestCompression;
            if (o.RemovePrivateInfo)
            {
                doc.Pdf.Info.Elements.Clear();
                doc.Pdf.Internals.Catalog.Elements.Remove("/Metadata");
            }
            var ic = o.ImageCompressionOptions;
            if (!ic.CompressImages) return;
            var seen = new HashSet<PdfDictionary>();
            foreach (var page in doc.Pages)
            {
                double pw = page.PdfPage.MediaBox.Width / 72.0, ph = page.PdfPage.MediaBox.Height / 72.0;
                foreach (var img in AllImages(page.Resources, 0))
                {
                    if (!seen.Add(img.Dict)) continue;
                    try { Compress(img, ic, pw, ph); } catch { /* pictures that can't be decoded stay as they are */ }
                }
            }
        }

        static IEnumerable<XImage> AllImages(Resources res, int depth)
        {
            if (res == null || depth > 8) yield break;
            foreach (var i in res.Images) yield return i;
            foreach (var f in res.Forms)
                foreach (var i in AllImages(f.Resources, depth + 1)) yield return i;
        }

        /// <summary>Re-encodes one picture as JPEG at the asked quality, shrunk to the page at
        /// MaxResolution when ResizeImages is set; kept only when it gets smaller.</summary>
        static void Compress(XImage img, ImageCompressionOptions ic, double pageWidthInch, double pageHeightInch)
        {
            if (img.Dict.Elements["/SMask"] != null || img.Dict.Elements.GetBoolean("/ImageMask")) return;
            using (var bmp = img.ToBitmap())
            {
                Bitmap work = bmp;
                if (ic.ResizeImages && ic.MaxResolution > 0)
                {
                    int maxW = (int)(pageWidthInch * ic.MaxResolution), maxH = (int)(pageHeightInch * ic.MaxResolution);
                    double scale = Math.Min(1.0, Math.Min((double)maxW / bmp.Width, (double)maxH / bmp.Height));
                    if (scale < 1.0 && scale > 0)
                        work = new Bitmap(bmp, Math.Max(1, (int)(bmp.Width * scale)), Math.Max(1, (int)(bmp.Height * scale)));
                }
                byte[] jpeg = EncodeJpeg(work, ic.ImageQuality);
                if (!ReferenceEquals(work, bmp)) work.Dispose();
                if (jpeg.Length < img.Dict.Stream.Value.Length)
                    img.ReplaceWithJpeg(jpeg);
            }
        }

        internal static byte[] EncodeJpeg(Bitmap bmp, int quality)
        {
            var enc = ImageCodecInfo.GetImageEncoders().First(e => e.MimeType == "image/jpeg");
            var ps = new EncoderParameters(1);
            ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Max(1, Math.Min(100, quality)));
            var ms = new MemoryStream();
            bmp.Save(ms, enc, ps);
            return ms.ToArray();
        }
    }
}
