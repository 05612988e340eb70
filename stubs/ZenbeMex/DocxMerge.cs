// Stand-in for the word-processing library "ZenbeMex": appending one .docx body to another
// (DocumentFormat.OpenXml), as Document.AppendDocument does. Pictures, headers, footers, links,
// styles and list definitions the appended content refers to are carried over.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace ZenbeMex
{
    internal static class DocxMerge
    {
        const string RelNs = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        internal static void Append(WordprocessingDocument dst, WordprocessingDocument src, ImportFormatMode mode)
        {
            var dstMain = dst.MainDocumentPart;
            var srcMain = src.MainDocumentPart;
            var dstBody = dstMain.Document.Body;
            var srcBody = srcMain.Document.Body;

            // The last section of the destination is closed by a paragraph carrying its properties.
            var dstSect = dstBody.Elements<W.SectionProperties>().LastOrDefault();
            bool hasContent = dstBody.ChildElements.Any(e => !(e is W.SectionProperties));
            if (dstSect != null)
            {
                dstSect.Remove();
                if (hasContent)
                    dstBody.AppendChild(new W.Paragraph(new W.ParagraphProperties(dstSect)));
            }

            int numOffset = CopyNumbering(dstMain, srcMain);
            CopyStyles(dstMain, srcMain);

            foreach (var e in srcBody.ChildElements)
            {
                var copy = e.CloneNode(true);
                CopyRelationships(srcMain, dstMain, copy);
                if (numOffset > 0)
                    foreach (var n in copy.Descendants<W.NumberingId>())
                        if (n.Val != null && n.Val.Value != 0) n.Val = n.Val.Value + numOffset;
                dstBody.AppendChild(copy);
            }
            dstMain.Document.Save();
        }

        /// <summary>Copies the parts an element refers to by relationship id and points it at the copies.</summary>
        static void CopyRelationships(OpenXmlPart srcPart, OpenXmlPart dstPart, OpenXmlElement root)
        {
            foreach (var el in new[] { root }.Concat(root.Descendants()))
            {
                foreach (var attr in el.GetAttributes().ToList())
                {
                    if (attr.NamespaceUri != RelNs || string.IsNullOrEmpty(attr.Value)) continue;
                    string newId = CopyRelationship(srcPart, dstPart, attr.Value);
                    if (newId != null)
                        el.SetAttribute(new OpenXmlAttribute(attr.Prefix, attr.LocalName, attr.NamespaceUri, newId));
                }
            }
        }

        static string CopyRelationship(OpenXmlPart srcPart, OpenXmlPart dstPart, string id)
        {
            var ext = srcPart.ExternalRelationships.FirstOrDefault(r => r.Id == id);
            if (ext != null)
                return dstPart.AddExternalRelationship(ext.RelationshipType, ext.Uri).Id;
            var hl = srcPart.HyperlinkRelationships.FirstOrDefault(r => r.Id == id);
            if (hl != null)
                return dstPart.AddHyperlinkRelationship(hl.Uri, hl.IsExternal).Id;
            OpenXmlPart part;
            try { part = srcPart.GetPartById(id); }
            catch (ArgumentOutOfRangeException) { return null; }
            var main = dstPart as MainDocumentPart;
            if (part is ImagePart)
            {
                ImagePart img = dstPart is HeaderPart ? ((HeaderPart)dstPart).AddImagePart(part.ContentType)
                    : dstPart is FooterPart ? ((FooterPart)dstPart).AddImagePart(part.ContentType)
                    : main != null ? main.AddImagePart(part.ContentType) : null;
                if (img == null) return null;
                using (var s = part.GetStream()) img.FeedData(s);
                return dstPart.GetIdOfPart(img);
            }
            if (main != null && part is HeaderPart)
            {
                var h = main.AddNewPart<HeaderPart>();
                using (var s = part.GetStream()) h.FeedData(s);
                CopyRelationships(part, h, h.Header);
                h.Header.Save();
                return main.GetIdOfPart(h);
            }
            if (main != null && part is FooterPart)
            {
                var f = main.AddNewPart<FooterPart>();
                using (var s = part.GetStream()) f.FeedData(s);
                CopyRelationships(part, f, f.Footer);
                f.Footer.Save();
                return main.GetIdOfPart(f);
            }
            return null;
        }

        static void CopyStyles(MainDocumentPart dst, MainDocumentPart src)
        {
            if (src.StyleDefinitionsPart == null || src.StyleDefinitionsPart.Styles == null) return;
            if (dst.StyleDefinitionsPart == null)
            {
                var part = dst.AddNewPart<StyleDefinitionsPart>();
                part.Styles = (W.Styles)src.StyleDefinitionsPart.Styles.CloneNode(true);
                part.Styles.Save();
                return;
            }
            var dstStyles = dst.StyleDefinitionsPart.Styles;
            var have = new HashSet<string>(dstStyles.Elements<W.Style>().Where(s => s.StyleId != null).Select(s => s.StyleId.Value));
            foreach (var style in src.StyleDefinitionsPart.Styles.Elements<W.Style>())
            {
                if (style.StyleId == null || have.Contains(style.StyleId.Value)) continue;
                dstStyles.AppendChild(style.CloneNode(true));
            }
            dstStyles.Save();
        }

        /// <summary>Copies the list definitions; returns the offset added to the copied list ids.</summary>
        static int CopyNumbering(MainDocumentPart dst, MainDocumentPart src)
        {
            if (src.NumberingDefinitionsPart == null || src.NumberingDefinitionsPart.Numbering == null) return 0;
            var srcNum = src.NumberingDefinitionsPart.Numbering;
            if (dst.NumberingDefinitionsPart == null)
            {
                var part = dst.AddNewPart<NumberingDefinitionsPart>();
                part.Numbering = (W.Numbering)srcNum.CloneNode(true);
                part.Numbering.Save();
                return 0;
            }
            var dstNum = dst.NumberingDefinitionsPart.Numbering;
            int numOffset = dstNum.Elements<W.NumberingInstance>().Select(n => n.NumberID == null ? 0 : n.NumberID.Value).DefaultIfEmpty(0).Max();
            int absOffset = dstNum.Elements<W.AbstractNum>().Select(n => n.AbstractNumberId == null ? 0 : n.AbstractNumberId.Value).DefaultIfEmpty(-1).Max() + 1;
            var lastAbs = dstNum.Elements<W.AbstractNum>().LastOrDefault();
            foreach (var a in srcNum.Elements<W.AbstractNum>())
            {
                var copy = (W.AbstractNum)a.CloneNode(true);
                copy.AbstractNumberId = a.AbstractNumberId.Value + absOffset;
                // Abstract definitions come before the list instances.
                if (lastAbs != null) { lastAbs.InsertAfterSelf(copy); lastAbs = copy; }
                else { dstNum.PrependChild(copy); lastAbs = copy; }
            }
            foreach (var n in srcNum.Elements<W.NumberingInstance>())
            {
                var copy = (W.NumberingInstance)n.CloneNode(true);
                copy.NumberID = n.NumberID.Value + numOffset;
                if (copy.AbstractNumId != null && copy.AbstractNumId.Val != null)
                    copy.AbstractNumId.Val = copy.AbstractNumId.Val.Value + absOffset;
                dstNum.AppendChild(copy);
            }
            dstNum.Save();
            return numOffset;
        }
    }
}
