/*
 * A PDF/A rule that, when aqmu is ZUGFeRD, adds invoice XMP metadata before saving and changes how
 * attachments are written. OnPrepareSave runs the base first and then AddInvoiceMetadata.
 * AddInvoiceMetadata marks an embedded file as the invoice, adds or checks the extension schema,
 * and sets four properties under the namespace. EmbedAttachments builds an /AF array, and
 * ProcessEmbeddedFiles fills in or reports modification dates. Problems are reported through
 * base.aqnu using message keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;

using Microsoft.Win32;

internal sealed class ZugferdPdfaRule : PdfaRuleBase
{
    /// <summary>
    /// The body is empty and does not call the base, so file attachment annotations get no handling
    /// at this level.
    /// </summary>
    protected override void __n9eede4d577e02a3d6470418c(FileAttachmentAnnotation annotation)
    {
    }

    protected override void OnPrepareSave()
    {
        base.OnPrepareSave();

        if (this.aqmu == PdfFormat.ZUGFeRD)
        {
            AddInvoiceMetadata();
        }
    }
    /// <summary>
    /// Runs only when aqnk() holds and there is at least one existing embedded file or passed
    /// element. A HashSet merges the existing files' hdze elements with the passed elements, so an
    /// element present in both is written only once. Each element gets a new FileSpecification and
    /// is added to an array that is finally stored under /AF.
    /// </summary>
    protected override void EmbedAttachments(List<IContentElement> elements)
    {
        if (this.aqnk() && this.aqms.EmbeddedFiles.Count + elements.Count > 0)
        {
            FileSpecification file = null;
            FileSpecification fs;
            PdfArrayImpl attachments = new PdfArrayImpl((IDocumentNode)this.aqms.hbwy.__nbe019491bfbedcc007f28a97());
            HashSet<IContentElement> nativeAf = new HashSet<IContentElement>();
            // When hcgw() holds, hchg() is called before the existing files are enumerated.
            if (this.aqms.EmbeddedFiles.hcgw())
            {
                this.aqms.EmbeddedFiles.hchg();
                foreach (FileSpecification file1 in this.aqms.EmbeddedFiles)
                {
                    file = file1;
                    nativeAf.Add(file.hdze());
                }
            }

            foreach (IContentElement item in elements)
            {
                nativeAf.Add(item);
            }

            foreach (IContentElement item in nativeAf)
            {
                fs = new FileSpecification((IStyleContext2)item);

                // For formats other than ZUGFeRD, a spec is marked application/xml with
                // AFRelationship Data. ZUGFeRD specs are marked text/xml with Alternative instead.
                if (this.aqmu != PdfFormat.ZUGFeRD)
                {
                    fs.MIMEType = "application/xml";
                    fs.hdzd().__nd448171a7185a9824fc2e3e9("/AFRelationship", new PdfName("Data"));
                }
                else
                {
                    fs.MIMEType = "text/xml";
                    fs.hdzd().__nd448171a7185a9824fc2e3e9("/AFRelationship", new PdfName("Alternative"));
                    // GetFileName keeps only the part after the last directory separator, so
                    // "data/invoice.xml" becomes "invoice.xml", and UnicodeName then copies that
                    // name.
                    fs.Name = System.IO.Path.GetFileName(fs.Name);
                    fs.UnicodeName = fs.Name;
                }

                // Only specs for formats other than ZUGFeRD can still lack a UnicodeName here, and
                // they fall back to Name.
                if (fs.UnicodeName == null)
                {
                    fs.UnicodeName = fs.Name;
                }

                attachments.__n8140ec16ac8c612093e79071((IStyleContext2)fs.hdze());
            }

            this.aqms.hbwy.__nbe019491bfbedcc007f28a97().GetCanvas().__n8140ec16ac8c612093e79071("/AF", (IStyleContext2)attachments);
        }
    }

    /// <summary>
    /// Returns false for every document and format.
    /// </summary>
    protected override bool ShouldConvert(Document document, PdfFormat? format)
    {
        return false;
    }

    /// <summary>
    /// attachmentName stays null when there is no embedded file, and it is still written as
    /// fileName below. Otherwise the entry at index 1 of EmbeddedFiles is given the MIME type, the
    /// relationship and the name.
    /// </summary>
    private void AddInvoiceMetadata()
    {
        String attachmentName = null;

        if (this.aqms.EmbeddedFiles.Count < 1)
        {
            base.aqnu("PDFA_AttachmentMissing", "PDFA_AttachmentMissing", null, null, "PDFA_AttachmentMissing", false, null);
        }
        else
        {
            //embedded XML file shall has AFRelationship please refer to ISO-19005-3:2012, clause 6.8
            this.aqms.EmbeddedFiles[1].MIMEType = "application/xml";
            this.aqms.EmbeddedFiles[1].AFRelationship = AFRelationship.Alternative;
            attachmentName = System.IO.Path.GetFileName(this.aqms.EmbeddedFiles[1].Name);
        }

        // When the namespace has no extension schema yet, a set aqmn clears aqmq and reports an
        // incomplete attachment. An unset aqmn adds a new schema instead. A schema that already
        // exists is checked rather than replaced.
        if (!this.aqms.Metadata.ExtensionFields.ContainsKey("http://www.aiim.org/pdfa/ns/id/"))
        {
            if (this.aqmn)
            {
                this.aqmq = false;
                base.aqnu("PDFA_AttachmentMissing", "PDFA_AttachmentMissing", null, null, "PDFA_AttachmentMissing_Incomplete", true, null);
            }
            else
            {
                XmpPdfAExtensionSchema schema = CreateExtensionSchema();
                this.aqms.Metadata.ExtensionFields.Add("http://www.aiim.org/pdfa/ns/id/", schema);
            }
        }
        else
        {
            CheckExtensionSchema(this.aqms.Metadata.ExtensionFields["http://www.aiim.org/pdfa/ns/id/"]);
        }

        // The four properties are assigned on every path through the branches above, including
        // after a problem has been reported.
        this.aqms.Metadata.RegisterNamespaceUri("http://www.aiim.org/pdfa/ns/id/", "http://www.aiim.org/pdfa/ns/id/");
        this.aqms.Metadata[XmpNameFactory.egij("http://www.aiim.org/pdfa/ns/id/", "fileName")] = new XmpValue(attachmentName, true);
        this.aqms.Metadata[XmpNameFactory.egij("http://www.aiim.org/pdfa/ns/id/", "rendition")] = new XmpValue("alternative");
        this.aqms.Metadata[XmpNameFactory.egij("http://www.aiim.org/pdfa/ns/id/", "documentType")] = new XmpValue("INVOICE");
        this.aqms.Metadata[XmpNameFactory.egij("http://www.aiim.org/pdfa/ns/id/", "version")] = new XmpValue("1.0");
    }

    /// <summary>
    /// Checks only fileName, rendition and version. A fileName that is missing, or whose value
    /// matches no embedded file by FindByName, reports the same key, and each missing property
    /// reports separately. One schema can therefore cause up to three reports.
    /// </summary>
    private void CheckExtensionSchema(XmpPdfAExtensionSchema schema)
    {
        XmpPdfAExtensionProperty property = schema.GetProperty("fileName");
        if (property == null)
        {
            base.aqnu("PDFA_AttachmentMissing", "PDFA_AttachmentMissing", null, null, "PDFA_Attachment_Name_Reference_Missing", true, null);
        }
        else
        {
            var fileName = property.Value;
            if (this.aqms.EmbeddedFiles.FindByName(fileName) == null)
            {
                base.aqnu("PDFA_AttachmentMissing", "PDFA_AttachmentMissing", null, null, "PDFA_Attachment_Name_Reference_Missing", true, null);
            }
        }

        if (schema.GetProperty("rendition") == null)
        {
            base.aqnu("PDFA_AttachmentMissing", "PDFA_AttachmentMissing", null, null, "PDFA_Attachment_RenditionType_Missing", true, null);
        }

        if (schema.GetProperty("version") == null)
        {
            base.aqnu("PDFA_AttachmentMissing", "PDFA_AttachmentMissing", null, null, "PDFA_Attachment_VersionReference_Missing", true, null);
        }
    }

    /// <summary>
    /// Builds a schema whose first two description arguments are both the namespace string. It adds
    /// four External "Text" properties in this order: fileName, rendition, version and
    /// documentType.
    /// </summary>
    private static XmpPdfAExtensionSchema CreateExtensionSchema()
    {
        XmpPdfAExtensionSchema result = new XmpPdfAExtensionSchema(new XmpPdfAExtensionSchemaDescription("http://www.aiim.org/pdfa/ns/id/", "http://www.aiim.org/pdfa/ns/id/", "PDF/A ID Schema"));
        XmpPdfAExtensionProperty fileName = new XmpPdfAExtensionProperty("fileName", string.Empty, "Text", XmpPdfAExtensionCategoryType.External, "The name of embedded XML invoice file");
        XmpPdfAExtensionProperty rendition = new XmpPdfAExtensionProperty("rendition", string.Empty, "Text", XmpPdfAExtensionCategoryType.External, "The reference to invoice as an embedded file");
        XmpPdfAExtensionProperty version = new XmpPdfAExtensionProperty("version", string.Empty, "Text", XmpPdfAExtensionCategoryType.External, "The version of the standard");
        var documentType = new XmpPdfAExtensionProperty("documentType", string.Empty, "Text", XmpPdfAExtensionCategoryType.External, "The type of the hybrid document in capital letters, e.g. INVOICE or ORDER");
        result.Add(fileName);
        result.Add(rendition);
        result.Add(version);
        result.Add(documentType);
        return result;
    }

    /// <summary>
    /// Runs the base first. Then, for each file whose dictionary has /Subtype and whose Params
    /// exist without /ModDate, it either sets ModDate to the current local time when aqnk() holds
    /// or reports PDFA_EmbeddedFileContainsModificationDate.
    /// </summary>
    protected override void ProcessEmbeddedFiles(EmbeddedFileCollection files)
    {
        base.ProcessEmbeddedFiles(files);

        foreach (FileSpecification item in files)
        {
            FileSpecification file;
            if ((file = item).hdzd().__nc0270e19b46550d8749d51d5("/Subtype") && (file.Params != null && !file.Params.hdyh.__nc0270e19b46550d8749d51d5("/ModDate")))
            {
                if (this.aqnk())
                {
                    file.Params.ModDate = DateTime.Now;
                }
                else
                {
                    base.aqnu("PDFA_EmbeddedFileContainsModificationDate", "PDFA_EmbeddedFileContainsModificationDate", null, null, "PDFA_EmbeddedFileContainsModificationDate", true, null);
                }
            }
        }
    }

    /// <summary>
    /// True when the base returns true or when the format is ZUGFeRD.
    /// </summary>
    protected override bool __n67399c0fcccab49d55b843d4()
    {
        return base.__n67399c0fcccab49d55b843d4() || this.aqmu == PdfFormat.ZUGFeRD;
    }

    /// <summary>
    /// After the base output, a converter for v_1_7 writes into an XmlTextWriter over Stream.Null,
    /// so the XML it produces is discarded. The writer is disposed when the using block ends.
    /// </summary>
    protected override void WriteXmpMetadata()
    {
        base.WriteXmpMetadata();

        IPdfConverter converter = PdfObjectFactory.dnls(PdfFormat.v_1_7, null);
        using (XmlTextWriter writer = new XmlTextWriter(Stream.Null, null))
        {
            converter.ConvertTo(writer, PdfFormat.v_1_7, this.aqms, this.aqmn, this.aqmt);
        }
    }
}
