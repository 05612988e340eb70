/*
 * Holds the owner and user passwords, key length and encryption algorithm for a PDF as mutable
 * fields, each with a getter and setter. ToOptions builds a PdfEncryptionInfo from whatever values
 * are current when it is called.
 */
using System;
using Aspose.Page.XPS.Presentation.Pdf;

/**
 * A structure to hold data about an Encrypted object
 **/
internal sealed class PdfSecuritySettings
{
    private PdfEncryptionAlgorithm algorithm;
    private int keyLength;
    private string ownerPassword;
    private string userPassword;

    public PdfSecuritySettings(string owner_pass, string user_pass, int key_length, PdfEncryptionAlgorithm algo)
    {
        ownerPassword = owner_pass;
        userPassword = user_pass;
        keyLength = key_length;
        algorithm = algo;
    }

    public string GetOwnerPassword()
    {
        return ownerPassword;
    }

    public void SetOwnerPassword(string pw)
    {
        ownerPassword = pw;
    }

    public string GetUserPassword()
    {
        return userPassword;
    }

    public void SetUserPassword(string pw)
    {
        userPassword = pw;
    }

    public int GetKeyLength()
    {
        return keyLength;
    }

    public void SetKeyLength(int b)
    {
        keyLength = b;
    }

    public PdfEncryptionAlgorithm GetAlgorithm()
    {
        return algorithm;
    }

    public void SetAlgorithm(PdfEncryptionAlgorithm a)
    {
        algorithm = a;
    }

    /// <summary>
    /// The algorithm is carried across by member name, not by number: Enum.GetName gives the name
    /// of the current value and Enum.Parse finds the core member with that name. A value with no
    /// name, or a name the core enum lacks, makes Enum.Parse throw.
    /// </summary>
    internal PdfEncryptionInfo ToOptions()
    {
        return new PdfEncryptionInfo(ownerPassword, userPassword, keyLength, (Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore)Enum.Parse(typeof(Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore), Enum.GetName(typeof(PdfEncryptionAlgorithm), algorithm)));
    }
}
