// Stand-in for the PDF library "DraneZo": page annotations and form fields (PDFsharp objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace DraneZo.Annotations
{
    public class Annotation
    {
        internal readonly Page Page;
        internal readonly PdfDictionary Dict;

        internal Annotation(Page page, PdfDictionary d)
        {
            Page = page;
            Dict = d;
        }

        public string Name => Dict.Elements.GetString("/NM");
        public string Contents => Dict.Elements.GetString("/Contents");

        /// <summary>Draws the annotation's normal appearance into the page content and removes it.</summary>
        public void Flatten()
        {
            var ap = Dict.Elements.GetDictionary("/AP")?.Elements.GetDictionary("/N");
            var rect = Dict.Elements.GetRectangle("/Rect");
            if (ap != null && ap.Elements.GetName("/Subtype") == "/Form" && rect.Width > 0 && rect.Height > 0)
            {
                var res = Page.PdfPage.Elements.GetDictionary("/Resources");
                if (res == null) { res = new PdfDictionary(Page.Owner.Pdf); Page.PdfPage.Elements["/Resources"] = res; }
                var xo = res.Elements.GetDictionary("/XObject");
                if (xo == null) { xo = new PdfDictionary(Page.Owner.Pdf); res.Elements["/XObject"] = xo; }
                string name = "/FlatAnnot" + Guid.NewGuid().ToString("N").Substring(0, 8);
                if (ap.Reference == null) Page.Owner.Pdf.Internals.AddObject(ap);
                xo.Elements[name] = ap.Reference;
                var bbox = ap.Elements.GetRectangle("/BBox");
                double sx = bbox.Width > 0 ? rect.Width / bbox.Width : 1, sy = bbox.Height > 0 ? rect.Height / bbox.Height : 1;
                string ops = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "q {0} 0 0 {1} {2} {3} cm {4} Do Q\n", sx, sy, rect.X1 - bbox.X1 * sx, rect.Y1 - bbox.Y1 * sy, name);
                var c = Page.PdfPage.Contents.AppendContent();
                c.CreateStream(System.Text.Encoding.ASCII.GetBytes(ops));
            }
            Page.Annotations.RemoveDict(Dict);
        }
    }

    public sealed class StampAnnotation : Annotation
    {
        internal StampAnnotation(Page page, PdfDictionary d) : base(page, d) { }

        /// <summary>The stamp's picture (the first picture of its appearance), as a stream.</summary>
        public Stream Image
        {
            get
            {
                var img = FirstImage();
                if (img == null) return null;
                var ms = new MemoryStream();
                img.Save(ms);
                ms.Position = 0;
                return ms;
            }
            set
            {
                var img = FirstImage();
                if (img == null || value == null) return;
                byte[] data = Engine.ReadAll(value);
                if (!(data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8))
                    using (var bmp = new System.Drawing.Bitmap(new MemoryStream(data)))
                        data = Optimization.Optimizer.EncodeJpeg(bmp, 100);
                img.ReplaceWithJpeg(data);
            }
        }

        XImage FirstImage()
        {
            var ap = Dict.Elements.GetDictionary("/AP")?.Elements.GetDictionary("/N");
            var res = ap?.Elements.GetDictionary("/Resources");
            if (res == null) return null;
            var imgs = new Resources(Page.Owner, res).Images;
            return imgs.Count > 0 ? imgs[1] : null;
        }
    }

    /// <summary>A page's annotations, numbered from 1.</summary>
    public sealed class AnnotationCollection : IEnumerable<Annotation>
    {
        readonly Page page;

        internal AnnotationCollection(Page p) { page = p; }

        PdfArray Array => page.PdfPage.Elements.GetArray("/Annots");

        List<Annotation> Items()
        {
            var list = new List<Annotation>();
            var a = Array;
            if (a == null) return list;
            for (int i = 0; i < a.Elements.Count; i++)
            {
                var d = a.Elements.GetDictionary(i);
                if (d == null) continue;
                list.Add(d.Elements.GetName("/Subtype") == "/Stamp" ? new StampAnnotation(page, d) : new Annotation(page, d));
            }
            return list;
        }

        public int Count => Items().Count;

        public Annotation this[int index] => Items()[index - 1];

        public void Delete(int index) => RemoveDict(this[index].Dict);

        public void Delete() => Clear();

        public void Clear()
        {
            page.PdfPage.Elements.Remove("/Annots");
            page.Owner.Touch();
        }

        internal void RemoveDict(PdfDictionary d)
        {
            var a = Array;
            if (a == null) return;
            for (int i = a.Elements.Count - 1; i >= 0; i--)
                if (ReferenceEquals(a.Elements.GetDictionary(i), d))
                    a.Elements.RemoveAt(i);
            page.Owner.Touch();
        }

        public IEnumerator<Annotation> GetEnumerator() => Items().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace DraneZo.Forms
{
    public sealed class Field
    {
        readonly Document doc;
        internal readonly PdfDictionary Dict;

        internal Field(Document doc, PdfDictionary d)
        {
            this.doc = doc;
            Dict = d;
        }

        public string Name => Dict.Elements.GetString("/T");

        public string Value => Dict.Elements["/V"]?.ToString();

        /// <summary>Draws the field's widgets into their pages and removes the field.</summary>
        public void Flatten()
        {
            foreach (var page in doc.Pages)
            {
                foreach (var an in page.Annotations.ToList())
                {
                    if (ReferenceEquals(an.Dict, Dict) || ReferenceEquals(an.Dict.Elements.GetDictionary("/Parent"), Dict))
                        an.Flatten();
                }
            }
            var fields = doc.Pdf.Internals.Catalog.Elements.GetDictionary("/AcroForm")?.Elements.GetArray("/Fields");
            if (fields != null)
                for (int i = fields.Elements.Count - 1; i >= 0; i--)
                    if (ReferenceEquals(fields.Elements.GetDictionary(i), Dict))
                        fields.Elements.RemoveAt(i);
            doc.Touch();
        }
    }

    public sealed class Form
    {
        readonly Document doc;
        internal Form(Document d) { doc = d; }

        /// <summary>The document's top-level form fields.</summary>
        public Field[] Fields
        {
            get
            {
                var fields = doc.Pdf.Internals.Catalog.Elements.GetDictionary("/AcroForm")?.Elements.GetArray("/Fields");
                if (fields == null) return new Field[0];
                var list = new List<Field>();
                for (int i = 0; i < fields.Elements.Count; i++)
                {
                    var d = fields.Elements.GetDictionary(i);
                    if (d != null) list.Add(new Field(doc, d));
                }
                return list.ToArray();
            }
        }

        public int Count => Fields.Length;

        public void Flatten()
        {
            foreach (var f in Fields) f.Flatten();
        }
    }
}
