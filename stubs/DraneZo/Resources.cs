// Stand-in for the PDF library "DraneZo": page resources (image and form XObjects), read and
// changed through PDFsharp's object model; pictures decoded with System.Drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;

namespace DraneZo
{
    public sealed class Resources
    {
        readonly Document owner;
        readonly PdfDictionary dict;
        readonly PdfPage page;

        /// <summary>page: the page whose content draws with these resources (null for a form's).</summary>
        internal Resources(Document owner, PdfDictionary dict, PdfPage page = null)
        {
            this.owner = owner;
            this.dict = dict;
            this.page = page;
        }

        PdfDictionary XObjects => dict?.Elements.GetDictionary("/XObject");

        public XImageCollection Images => new XImageCollection(owner, XObjects, page);

        public XFormCollection Forms => new XFormCollection(owner, XObjects);
    }

    public sealed class XImage
    {
        readonly Document owner;
        internal readonly PdfDictionary Dict;

        internal XImage(Document owner, string key, PdfDictionary d)
        {
            this.owner = owner;
            Key = key;
            Dict = d;
        }

        /// <summary>The resource name the page calls the picture by.</summary>
        internal string Key { get; }

        /// <summary>The picture's own /Name entry ("" when it has none).</summary>
        public string Name => Dict.Elements.GetName("/Name").TrimStart('/');
        public int Width => Dict.Elements.GetInteger("/Width");
        public int Height => Dict.Elements.GetInteger("/Height");

        internal bool IsJpeg
        {
            get
            {
                var f = Dict.Elements["/Filter"];
                return f != null && f.ToString().Contains("/DCTDecode");
            }
        }

        /// <summary>The picture as a bitmap (JPEG data as it is; 8-bit RGB/gray/CMYK Flate data decoded).</summary>
        internal Bitmap ToBitmap()
        {
            byte[] raw = Dict.Stream.Value;
            if (IsJpeg)
                return new Bitmap(new MemoryStream(raw));
            byte[] data = Dict.Stream.UnfilteredValue;
            string filter = Dict.Elements["/Filter"]?.ToString() ?? "";
            if (filter.Length > 0 && !filter.Contains("/FlateDecode") || Dict.Elements["/DecodeParms"] != null)
                throw new PdfException("This picture's encoding is not supported");
            int bpc = Dict.Elements.GetInteger("/BitsPerComponent");
            string cs = Dict.Elements["/ColorSpace"]?.ToString() ?? "/DeviceRGB";
            int comps = cs.Contains("Gray") ? 1 : cs.Contains("CMYK") ? 4 : 3;
            if (bpc != 8 || !(cs.Contains("RGB") || cs.Contains("Gray") || cs.Contains("CMYK")))
                throw new PdfException("This picture's colour space is not supported");
            int w = Width, h = Height;
            var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            var bd = bmp.LockBits(new System.Drawing.Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            var row = new byte[bd.Stride];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int i = (y * w + x) * comps;
                    if (i + comps > data.Length) break;
                    byte r, g, b;
                    if (comps == 1) r = g = b = data[i];
                    else if (comps == 3) { r = data[i]; g = data[i + 1]; b = data[i + 2]; }
                    else
                    {
                        int k = data[i + 3];
                        r = (byte)((255 - data[i]) * (255 - k) / 255);
                        g = (byte)((255 - data[i + 1]) * (255 - k) / 255);
                        b = (byte)((255 - data[i + 2]) * (255 - k) / 255);
                    }
                    row[x * 3] = b; row[x * 3 + 1] = g; row[x * 3 + 2] = r;
                }
                System.Runtime.InteropServices.Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, bd.Stride);
            }
            bmp.UnlockBits(bd);
            return bmp;
        }

        /// <summary>The picture in shades of grey.</summary>
        public System.Drawing.Image Grayscaled
        {
            get
            {
                using (var src = ToBitmap())
                {
                    var bmp = new Bitmap(src.Width, src.Height);
                    using (var g = Graphics.FromImage(bmp))
                    {
                        var cm = new ColorMatrix(new[] {
                            new float[] { .3f, .3f, .3f, 0, 0 }, new float[] { .59f, .59f, .59f, 0, 0 },
                            new float[] { .11f, .11f, .11f, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } });
                        var ia = new ImageAttributes();
                        ia.SetColorMatrix(cm);
                        g.DrawImage(src, new System.Drawing.Rectangle(0, 0, src.Width, src.Height), 0, 0, src.Width, src.Height, GraphicsUnit.Pixel, ia);
                    }
                    return bmp;
                }
            }
        }

        /// <summary>Saves the picture in its own format (JPEG data as stored, others as PNG).</summary>
        public void Save(Stream stream)
        {
            if (IsJpeg)
            {
                var raw = Dict.Stream.Value;
                stream.Write(raw, 0, raw.Length);
                return;
            }
            Save(stream, ImageFormat.Png);
        }

        public void Save(Stream stream, ImageFormat format)
        {
            using (var bmp = ToBitmap())
                bmp.Save(stream, format);
        }

        public void Save(Stream stream, ImageFormat format, int resolution)
        {
            using (var bmp = ToBitmap())
            {
                bmp.SetResolution(resolution, resolution);
                bmp.Save(stream, format);
            }
        }

        public void Save(Stream stream, int resolution) => Save(stream, ImageFormat.Jpeg, resolution);

        /// <summary>Puts JPEG data in place of this picture.</summary>
        internal void ReplaceWithJpeg(byte[] jpeg)
        {
            int w, h; bool gray;
            using (var bmp = new Bitmap(new MemoryStream(jpeg)))
            {
                w = bmp.Width; h = bmp.Height;
                gray = (bmp.Flags & (int)ImageFlags.ColorSpaceGray) != 0;
            }
            Dict.Stream.Value = jpeg;
            Dict.Elements.SetName("/Filter", "/DCTDecode");
            Dict.Elements.Remove("/DecodeParms");
            Dict.Elements.Remove("/Decode");
            Dict.Elements.SetInteger("/Width", w);
            Dict.Elements.SetInteger("/Height", h);
            Dict.Elements.SetInteger("/BitsPerComponent", 8);
            Dict.Elements.SetName("/ColorSpace", gray ? "/DeviceGray" : "/DeviceRGB");
            Dict.Elements.SetInteger("/Length", jpeg.Length);
            owner?.Touch();
        }
    }

    /// <summary>The pictures of a resource dictionary, numbered from 1.</summary>
    public sealed class XImageCollection : IEnumerable<XImage>
    {
        readonly Document owner;
        readonly PdfDictionary xobjects;
        readonly PdfPage page;

        internal XImageCollection(Document owner, PdfDictionary xobjects, PdfPage page)
        {
            this.owner = owner;
            this.xobjects = xobjects;
            this.page = page;
        }

        List<XImage> Items()
        {
            var list = new List<XImage>();
            if (xobjects == null) return list;
            foreach (var key in xobjects.Elements.Keys.ToList())
            {
                var d = xobjects.Elements.GetDictionary(key);
                if (d != null && d.Elements.GetName("/Subtype") == "/Image")
                    list.Add(new XImage(owner, key.TrimStart('/'), d));
            }
            return list;
        }

        public int Count => Items().Count;

        public XImage this[int index] => Items()[index - 1];

        public string[] Names => Items().Select(i => i.Key).ToArray();

        public void Delete(int index)
        {
            var img = this[index];
            xobjects.Elements.Remove("/" + img.Key);
            Undraw(img.Key);
            owner?.Touch();
        }

        public void Delete() 
        {
            foreach (var i in Items()) { xobjects.Elements.Remove("/" + i.Key); Undraw(i.Key); }
            owner?.Touch();
        }

        /// <summary>Takes the drawings of a deleted picture ("/key Do", with the "q … cm … Q" block
        /// around it when that block draws only the picture) out of the content of this page and of
        /// every page that draws with the same pictures (resources that several pages share).</summary>
        void Undraw(string key)
        {
            if (page == null) return;
            var pages = owner?.Pdf == null ? new[] { page } : owner.Pdf.Pages.Cast<PdfPage>().Where(p => p == page
                || ReferenceEquals(p.Elements.GetDictionary("/Resources")?.Elements.GetDictionary("/XObject"), xobjects));
            foreach (var c in pages.SelectMany(p => p.Contents.Elements).Select(i => (i as PdfReference)?.Value as PdfDictionary).Where(c => c?.Stream != null).Distinct())
            {
                var seq = ContentReader.ReadContent(c.Stream.UnfilteredValue);
                bool changed = false;
                for (int i = 0; i < seq.Count; i++)
                {
                    if (!(seq[i] is COperator op && op.OpCode.Name == "Do" && op.Operands.Count == 1 && (op.Operands[0] as CName)?.Name == "/" + key)) continue;
                    int from = i, to = i;
                    if (i >= 2 && i + 1 < seq.Count && Is(seq[i - 2], "q") && Is(seq[i - 1], "cm") && Is(seq[i + 1], "Q")) { from = i - 2; to = i + 1; }
                    for (int k = to; k >= from; k--) seq.RemoveAt(k);
                    i = from - 1;
                    changed = true;
                }
                if (!changed) continue;
                c.Elements.Remove("/Filter");
                c.Elements.Remove("/DecodeParms");
                c.Stream.Value = seq.ToContent();
            }
        }

        static bool Is(CObject o, string opName) => o is COperator op && op.OpCode.Name == opName;

        /// <summary>Replaces picture number index with the given picture (stored as JPEG).</summary>
        public void Replace(int index, Stream stream, int quality)
        {
            byte[] data = Engine.ReadAll(stream);
            if (!(data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8))
            {
                using (var bmp = new Bitmap(new MemoryStream(data)))
                    data = Optimization.Optimizer.EncodeJpeg(bmp, quality);
            }
            this[index].ReplaceWithJpeg(data);
        }

        public void Replace(int index, Stream stream) => Replace(index, stream, 100);

        public IEnumerator<XImage> GetEnumerator() => Items().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class XForm
    {
        readonly Document owner;
        internal readonly PdfDictionary Dict;

        internal XForm(Document owner, string name, PdfDictionary d)
        {
            this.owner = owner;
            Name = name;
            Dict = d;
        }

        public string Name { get; }

        public Resources Resources
        {
            get
            {
                var r = Dict.Elements.GetDictionary("/Resources");
                return r == null ? null : new Resources(owner, r);
            }
        }

        public Rectangle BBox
        {
            get
            {
                var a = Dict.Elements.GetArray("/BBox");
                if (a == null || a.Elements.Count < 4) return new Rectangle(0, 0, 0, 0);
                return new Rectangle(a.Elements.GetReal(0), a.Elements.GetReal(1), a.Elements.GetReal(2), a.Elements.GetReal(3));
            }
            set
            {
                Dict.Elements["/BBox"] = new PdfArray(null, new PdfReal(value.LLX), new PdfReal(value.LLY), new PdfReal(value.URX), new PdfReal(value.URY));
                owner?.Touch();
            }
        }
    }

    public sealed class XFormCollection : IEnumerable<XForm>
    {
        readonly Document owner;
        readonly PdfDictionary xobjects;

        internal XFormCollection(Document owner, PdfDictionary xobjects)
        {
            this.owner = owner;
            this.xobjects = xobjects;
        }

        List<XForm> Items()
        {
            var list = new List<XForm>();
            if (xobjects == null) return list;
            foreach (var key in xobjects.Elements.Keys.ToList())
            {
                var d = xobjects.Elements.GetDictionary(key);
                if (d != null && d.Elements.GetName("/Subtype") == "/Form")
                    list.Add(new XForm(owner, key.TrimStart('/'), d));
            }
            return list;
        }

        public int Count => Items().Count;
        public XForm this[int index] => Items()[index - 1];

        public void Delete(int index)
        {
            xobjects.Elements.Remove("/" + this[index].Name);
            owner?.Touch();
        }

        public IEnumerator<XForm> GetEnumerator() => Items().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
