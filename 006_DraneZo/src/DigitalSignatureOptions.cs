/*
 * Carries the certificate, reason, location, signing time and hash algorithm for a PDF signature
 * as settable properties, and turns them into a SignatureCore on request.
 */
using System;
using System.Security.Cryptography.X509Certificates;

internal sealed class DigitalSignatureOptions
{
    private X509Certificate2 m_cert;
    private string m_reason;
    private string m_location;
    private Aspose.Page.XPS.Presentation.Pdf.PdfDigitalSignatureHashAlgorithm m_digestAlgorithm;
    private DateTime m_date = DateTime.MinValue;

    public DigitalSignatureOptions(X509Certificate2 cert, string reason, string location, DateTime date, Aspose.Page.XPS.Presentation.Pdf.PdfDigitalSignatureHashAlgorithm digestAlgorithm)
    {
        m_cert = cert;
        m_reason = reason;
        m_location = location;
        m_date = date;
        m_digestAlgorithm = digestAlgorithm;

    }

    #region properties

    public X509Certificate2 Certificate
    {
        get { return m_cert; }
        set { m_cert = value; }
    }

    public string Reason
    {
        get { return m_reason; }
        set { m_reason = value; }
    }

    public string Location
    {
        get { return m_location; }
        set { m_location = value; }
    }

    public DateTime SigningTime
    {
        get { return m_date; }
        set { m_date = value; }
    }

    public Aspose.Page.XPS.Presentation.Pdf.PdfDigitalSignatureHashAlgorithm HashAlgorithm
    {
        get { return m_digestAlgorithm; }
        set { m_digestAlgorithm = value; }
    }

    /// <summary>
    /// The hash algorithm is mapped by member name, not by numeric value: the public enum's name is
    /// parsed into the core enum, so both enums must keep matching names. A name missing from the
    /// core enum makes Enum.Parse throw, and an undefined numeric value yields a null name, which
    /// also throws.
    /// </summary>
    internal SignatureCore CreateSignatureInfo() => new SignatureCore(
        m_cert,
        m_reason,
        m_location,
        m_date,
        (Aspose.Rendering.Pdf.PdfDigitalSignatureHashAlgorithmCore)Enum.Parse(typeof(Aspose.Rendering.Pdf.PdfDigitalSignatureHashAlgorithmCore), Enum.GetName(typeof(Aspose.Page.XPS.Presentation.Pdf.PdfDigitalSignatureHashAlgorithm), m_digestAlgorithm)));

    #endregion properties
}
