/*
 * Tailors a PDF conversion pass for ZUGFeRD output, reading the document through cwyw and the
 * target format through cwyy. Preprocessing marks the first embedded file if any, then checks,
 * refuses via cwzy, or builds an XMP extension schema before writing four property values.
 * EmbedAttachments merges existing and new file nodes without duplicates into new file
 * specifications whose MIME type and relationship depend on the format. Embedded file parameters
 * get a ModDate, and field flattening follows fxob.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
internal sealed class ZugferdPdfAProcessor : yhe
{
    /// <summary>
    /// Empty override: attachment annotations get no handling here.
    /// </summary>
    protected override void ProcessAttachmentAnnotation(FileAttachmentAnnotation annotation)
    {
    }
    protected override void OnPreProcess()
    {
        base.OnPreProcess();
        if (this.cwyy == PdfFormat.ZUGFeRD)
        {
            this.ApplyZugferdMetadata();
        }
    }
    protected override void EmbedAttachments(List<IOutlineNode> nodes)
    {
        // Returns before building anything when cwzo() is false or there are no files at all; e.g.
        // 0 existing files and an empty list add no entry.
        if (!this.cwzo() || this.cwyw.EmbeddedFiles.Count + nodes.Count == 0)
        {
            return;
        }
        dvw files = new dvw((IElementContext)this.cwyw.hdbq.__nc05576a48e79325a095b509a());
        HashSet<IOutlineNode> uniqueNodes = new HashSet<IOutlineNode>();
        // Existing specifications are included only when hdos() holds, after hdpc() runs; the set
        // keeps a node that appears both there and in nodes only once.
        if (this.cwyw.EmbeddedFiles.hdos())
        {
            this.cwyw.EmbeddedFiles.hdpc();
            foreach (FileSpecification existing in this.cwyw.EmbeddedFiles)
            {
                uniqueNodes.Add(existing.hfbg());
            }
        }
        foreach (IOutlineNode node in nodes)
        {
            uniqueNodes.Add(node);
        }
        // HashSet enumeration order is unspecified, so entries need not follow the input order.
        foreach (IOutlineNode node in uniqueNodes)
        {
            FileSpecification specification = new FileSpecification((INode3)node);
            // Non-ZUGFeRD output gets one MIME type and relationship name; ZUGFeRD gets another
            // pair, drops any directory part from Name and copies it to UnicodeName.
            if (this.cwyy != PdfFormat.ZUGFeRD)
            {
                specification.MIMEType = ResourceStrings.gjzz(1336484503);
                specification.hfbf().SetItem(ResourceStrings.gjzz(1336302066), new PdfName(ResourceStrings.gjzz(1336302063)));
            }
            else
            {
                specification.MIMEType = ResourceStrings.gjzz(1336580132);
                specification.hfbf().SetItem(ResourceStrings.gjzz(1336302066), new PdfName(ResourceStrings.gjzz(1336301981)));
                specification.Name = Path.GetFileName(specification.Name);
                specification.UnicodeName = specification.Name;
            }
            if (specification.UnicodeName == null)
            {
                specification.UnicodeName = specification.Name;
            }
            files.__n2ba1909a52bcb6fb5fc33881((INode3)specification.hfbg());
        }
        // All specifications go into one dvw, added once under a single key after the loop.
        this.cwyw.hdbq.__nc05576a48e79325a095b509a().__nfabc01c2e7a36fbc6259b494().AddItem(ResourceStrings.gjzz(1336301963), (INode3)files);
    }
    protected override bool CanConvert(Document document, PdfFormat? format)
    {
        return false;
    }
    private void ApplyZugferdMetadata()
    {
        string attachmentName = null;
        // With no embedded files cwzy is called with false and attachmentName stays null, so the
        // first XMP value below is built from null.
        if (this.cwyw.EmbeddedFiles.Count < 1)
        {
            this.cwzy(ResourceStrings.gjzz(1336695621), ResourceStrings.gjzz(1336302000), null, null, ResourceStrings.gjzz(1336301997), false, null);
        }
        else
        {
            // DraneZo collections are 1-based, so index 1 is the first attachment. That file is
            // marked with the invoice MIME type and an Alternative relationship.
            this.cwyw.EmbeddedFiles[1].MIMEType = ResourceStrings.gjzz(1336580132);
            this.cwyw.EmbeddedFiles[1].AFRelationship = AFRelationship.Alternative;
            attachmentName = Path.GetFileName(this.cwyw.EmbeddedFiles[1].Name);
        }
        // An existing schema under the schema key is checked, not replaced; otherwise cwyr decides
        // between clearing cwyu and calling cwzy, or adding a new schema.
        if (this.cwyw.Metadata.ExtensionFields.ContainsKey(ResourceStrings.gjzz(1336301944)))
        {
            this.ValidateExtensionSchema(this.cwyw.Metadata.ExtensionFields[ResourceStrings.gjzz(1336301944)]);
        }
        else if (this.cwyr)
        {
            this.cwyu = false;
            this.cwzy(ResourceStrings.gjzz(1336695621), ResourceStrings.gjzz(1336302000), null, null, ResourceStrings.gjzz(1336301921), true, null);
        }
        else
        {
            XmpPdfAExtensionSchema schema = CreateExtensionSchema();
            this.cwyw.Metadata.ExtensionFields.Add(ResourceStrings.gjzz(1336301944), schema);
        }
        // These writes run on every path, so the four properties are set even after cwzy was
        // called.
        this.cwyw.Metadata.RegisterNamespaceUri(ResourceStrings.gjzz(1336301944), ResourceStrings.gjzz(1336301836));
        this.cwyw.Metadata[the.ezvw(ResourceStrings.gjzz(1336301944), ResourceStrings.gjzz(1336303299))] = new XmpValue(attachmentName, true);
        this.cwyw.Metadata[the.ezvw(ResourceStrings.gjzz(1336301944), ResourceStrings.gjzz(1336644758))] = new XmpValue(ResourceStrings.gjzz(1336303354));
        this.cwyw.Metadata[the.ezvw(ResourceStrings.gjzz(1336301944), ResourceStrings.gjzz(1336303340))] = new XmpValue(ResourceStrings.gjzz(1336303239));
        this.cwyw.Metadata[the.ezvw(ResourceStrings.gjzz(1336301944), ResourceStrings.gjzz(1336387002))] = new XmpValue(ResourceStrings.gjzz(1336873969));
    }
    private void ValidateExtensionSchema(XmpPdfAExtensionSchema schema)
    {
        // Reads the property whose key also carries the attachment name in ApplyZugferdMetadata; a
        // missing property or a value naming no embedded file leads to the same cwzy call.
        XmpPdfAExtensionProperty fileNameProperty = schema.GetProperty(ResourceStrings.gjzz(1336303299));
        if (fileNameProperty == null)
        {
            this.cwzy(ResourceStrings.gjzz(1336695621), ResourceStrings.gjzz(1336302000), null, null, ResourceStrings.gjzz(1336303286), true, null);
        }
        else
        {
            string fileName = fileNameProperty.Value;
            if (this.cwyw.EmbeddedFiles.FindByName(fileName) == null)
            {
                this.cwzy(ResourceStrings.gjzz(1336695621), ResourceStrings.gjzz(1336302000), null, null, ResourceStrings.gjzz(1336303286), true, null);
            }
        }
        // Each check is separate, so one schema can cause up to three cwzy calls.
        if (schema.GetProperty(ResourceStrings.gjzz(1336644758)) == null)
        {
            this.cwzy(ResourceStrings.gjzz(1336695621), ResourceStrings.gjzz(1336302000), null, null, ResourceStrings.gjzz(1336303182), true, null);
        }
        if (schema.GetProperty(ResourceStrings.gjzz(1336387002)) == null)
        {
            this.cwzy(ResourceStrings.gjzz(1336695621), ResourceStrings.gjzz(1336302000), null, null, ResourceStrings.gjzz(1336303130), true, null);
        }
    }
    private static XmpPdfAExtensionSchema CreateExtensionSchema()
    {
        // The description reuses the schema key and the namespace text that ApplyZugferdMetadata
        // registers, so the schema matches the written properties.
        var schema = new XmpPdfAExtensionSchema(new XmpPdfAExtensionSchemaDescription(ResourceStrings.gjzz(1336301944), ResourceStrings.gjzz(1336301836), ResourceStrings.gjzz(1336303149)));

        var fileNameProperty = new XmpPdfAExtensionProperty(ResourceStrings.gjzz(1336303299), string.Empty, ResourceStrings.gjzz(1336701273), XmpPdfAExtensionCategoryType.External, ResourceStrings.gjzz(1336303561));

        var documentTypeProperty = new XmpPdfAExtensionProperty(ResourceStrings.gjzz(1336644758), string.Empty, ResourceStrings.gjzz(1336701273), XmpPdfAExtensionCategoryType.External, ResourceStrings.gjzz(1336303517));

        var conformanceProperty = new XmpPdfAExtensionProperty(ResourceStrings.gjzz(1336387002), string.Empty, ResourceStrings.gjzz(1336701273), XmpPdfAExtensionCategoryType.External, ResourceStrings.gjzz(1336303497));

        var versionProperty = new XmpPdfAExtensionProperty(ResourceStrings.gjzz(1336303340), string.Empty, ResourceStrings.gjzz(1336701273), XmpPdfAExtensionCategoryType.External, ResourceStrings.gjzz(1336303450));
        // All four properties share the same type string and External category; only their first
        // and last arguments differ.
        schema.Add(fileNameProperty);
        schema.Add(documentTypeProperty);
        schema.Add(conformanceProperty);
        schema.Add(versionProperty);
        return schema;
    }
    protected override void ProcessEmbeddedFiles(EmbeddedFileCollection files)
    {
        base.ProcessEmbeddedFiles(files);
        foreach (FileSpecification file in files)
        {
            // Files lacking the first key, with null Params, or whose Params already hold the
            // second key, are left alone.
            if (!file.hfbf().ContainsKey(ResourceStrings.gjzz(1336375430)))
            {
                continue;
            }
            if (file.Params == null || file.Params.hfaj.ContainsKey(ResourceStrings.gjzz(1336414796)))
            {
                continue;
            }
            if (this.cwzo())
            {
                file.Params.ModDate = DateTime.Now;
                continue;
            }
            // Reached only when cwzo() is false for a file that qualified.
            this.cwzy(ResourceStrings.gjzz(1336695621), ResourceStrings.gjzz(1336303466), null, null, ResourceStrings.gjzz(1336303391), true, null);
        }
    }
    protected override bool NeedsProcessing()
    {
        // ZUGFeRD output always needs processing, even when the base says otherwise.
        if (base.NeedsProcessing())
        {
            return true;
        }
        return this.cwyy == PdfFormat.ZUGFeRD;
    }
    protected override void WriteXmpMetadata()
    {
        base.WriteXmpMetadata();
        IFormatConverter converter = FontFactory2.efra(PdfFormat.v_1_7, null);
        // The XML goes to Stream.Null, so any text the converter writes is discarded.
        using (XmlTextWriter writer = new XmlTextWriter(Stream.Null, null))
        {
            converter.__n2989c555b61273b20158e76b(writer, PdfFormat.v_1_7, this.cwyw, this.cwyr, this.cwyx);
        }
    }
    protected override void FlattenFields(List<Field> fields)
    {
        // Flatten mode calls Flatten on each field directly; every other mode defers to the base.
        if (this.fxob == xsk.xsn.Flatten)
        {
            foreach (Field field in fields)
            {
                field.Flatten();
            }
        }
        else
        {
            base.FlattenFields(fields);
        }
    }
}
