/*
 * Works on the document held by the package base. Process deletes every form field, and
 * GetFormFields maps each field to a PdfFormField through one shared mapper.
 */
using System.Collections.Generic;
using DraneZo.Forms;
using GalnoRas.Metadata.Formats.Document;

/// <summary>
/// Reads and removes the form fields of a PDF document.
/// </summary>
internal sealed class PdfFormFieldReader : PackageHolderBase
{
    private readonly PdfFormFieldMapper formFieldMapper;
    #region Constructors

    public PdfFormFieldReader(DocumentContainer document)
        : base(document)
    {
        formFieldMapper = new PdfFormFieldMapper();
    }

    #endregion Constructors

    #region PdfFormFields

    public override void Process()
    {
        // The loop runs from Count down to 1, so deleting a field does not shift the indexes still
        // to be visited. The form is indexed from 1 here.
        for (int i = GetPackage().GetDocument().Form.Count; i >= 1; i--)
        {
            var ff = GetPackage().GetDocument().Form[i];
            GetPackage().GetDocument().Form.Delete(ff.FullName);
        }
    }

    public PdfFormField[] GetFormFields()
    {
        var pdfFormFields = new List<PdfFormField>();
        foreach (Field field in GetPackage().GetDocument().Form.Fields)
        {
            // A field whose mapping throws is skipped without any record.
            try
            {
                pdfFormFields.Add(formFieldMapper.MapFormField(field));
            }
            catch
            {
            }
        }

        // When no field maps, the method returns null rather than an empty array.
        if (pdfFormFields.Count > 0)
        {
            return pdfFormFields.ToArray();
        }

        return null;
    }
    #endregion PdfFormFields
}
