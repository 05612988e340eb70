/*
 * Holds the owner and user passwords, key length and algorithm for PDF encryption as given at
 * construction, with a getter and setter for each. Nothing is checked or derived, so any value,
 * null included, is stored as given.
 */
using Aspose.Rendering.Pdf;
using System.Runtime.CompilerServices;

internal sealed class PdfEncryptionSettings
{
    private Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore algorithm;
    private int keyLength;
    private string ownerPassword;
    private string userPassword;

    public PdfEncryptionSettings(string ownerPassword, string userPassword, int keyLength, 
    Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore algorithm)
    {
        this.ownerPassword = ownerPassword;
        this.userPassword = userPassword;
        this.keyLength = keyLength;
        this.algorithm = algorithm;
    }

    public string GetOwnerPassword()
    {
        return ownerPassword;
    }

    public void SetOwnerPassword(string value)
    {
        ownerPassword = value;
    }

    public string GetUserPassword()
    {
        return userPassword;
    }

    public void SetUserPassword(string value)
    {
        userPassword = value;
    }

    public int GetKeyLength()
    {
        return keyLength;
    }

    public void SetKeyLength(int value)
    {
        keyLength = value;
    }

    public Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore GetAlgorithm()
    {
        return algorithm;
    }

    public void SetAlgorithm(Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore value)
    {
        algorithm = value;
    }
}
