/*
 * Reads and strips the signature fields of a PDF form. GetSignVisArtifs gathers every
 * SignatureField among the form's widgets; GetDigitalSignatures turns each into a DigitalSignature
 * through SignatureInfoReader, while Process deletes those fields from the form by full name.
 */
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Forms;
using GalnoRas.Metadata.Standards.Signing;

/// <summary>
/// Provides methods for working with PDF file main Digital signatures.
/// </summary>
internal sealed class DigitalSignatureExtractor : PackageHolderBase
{
    private readonly SignatureInfoReader formatter;

    public DigitalSignatureExtractor
    (
        DocumentContainer container
    )
        : base(container)
    {
        this.formatter = new SignatureInfoReader();
    }

    public override void Process()
    {
        // The fields are collected into a separate list first, so the form is not enumerated while
        // entries are being deleted from it.
        foreach (SignatureField signVisArtif in this.GetSignVisArtifs())
            this.GetPackage().GetDocument().Form.Delete(signVisArtif.FullName);
    }

    /// <summary>
    /// Gets digital signatures.
    /// </summary>
    /// <returns>Digital signature list</returns>
    public DigitalSignature[] GetDigitalSignatures()
    {
        List<DigitalSignature> digitalSignatureList = null;
        List<SignatureField> signatureFieldList = this.GetSignVisArtifs();
        digitalSignatureList = new List<DigitalSignature>();
        foreach (SignatureField fld in signatureFieldList)
        {
            // A field whose signature cannot be read is skipped silently, so one bad field does
            // not lose the others.
            try
            {
                digitalSignatureList.Add(this.formatter.ReadSignature(fld));
            }
            catch
            {
            }
        }
        // Returns null, not an empty array, when no signature was read, including when every read
        // failed.
        if (digitalSignatureList.Count > 0)
            return digitalSignatureList.ToArray();
        return null;
    }

    private List<SignatureField> GetSignVisArtifs()
    {
        List<SignatureField> sgnVisFldList = new List<SignatureField>();
        foreach (WidgetAnnotation widget in this.GetPackage().GetDocument().Form)
        {
            SignatureField sgnVisFld = widget as SignatureField;
            if (sgnVisFld != null)
                sgnVisFldList.Add(sgnVisFld);
        }
        return sgnVisFldList;
    }
}
