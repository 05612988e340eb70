/// <summary>
/// Stores the passwords, key length and algorithm for PDF encryption, and converts them to
/// NativeEncryptionSettings for the rendering core.
/// </summary>
internal sealed class PdfEncryptionSettings {
    private Aspose.Page.XPS.Presentation.Pdf.PdfEncryptionAlgorithm encryption;
    private int keyLength;
    private string userPassword;
    private string ownerPassword;
    /// <summary>
    /// Values are stored as given, with no checks on null passwords or on the key length.
    /// </summary>
    public PdfEncryptionSettings(string userPassword, string ownerPassword, int keyLength, Aspose.Page.XPS.Presentation.Pdf.PdfEncryptionAlgorithm encryption) {
        this.userPassword = userPassword;
        this.ownerPassword = ownerPassword;
        this.keyLength = keyLength;
        this.encryption = encryption;
    }
    public string GetUserPassword() {
        return userPassword;
    }
    public void SetUserPassword(string value) {
        userPassword = value;
    }
    public string GetOwnerPassword() {
        return ownerPassword;
    }
    public void SetOwnerPassword(string value) {
        ownerPassword = value;
    }
    public int GetKeyLength() {
        return keyLength;
    }
    public void SetKeyLength(int value) {
        keyLength = value;
    }
    public Aspose.Page.XPS.Presentation.Pdf.PdfEncryptionAlgorithm GetEncryption() {
        return encryption;
    }
    public void SetEncryption(Aspose.Page.XPS.Presentation.Pdf.PdfEncryptionAlgorithm value) {
        encryption = value;
    }
    internal NativeEncryptionSettings CreateNative() {
        // The algorithm is mapped by member name, not by number, through GetName and then
        // Enum.Parse. A value with no name makes GetName return null and Parse throw
        // ArgumentNullException. A name missing from PdfEncryptionAlgorithmCore makes Parse throw
        // ArgumentException.
        return new NativeEncryptionSettings(userPassword, ownerPassword, keyLength, (Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore)System.Enum.Parse(typeof(Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore), System.Enum.GetName(typeof(Aspose.Page.XPS.Presentation.Pdf.PdfEncryptionAlgorithm), encryption)));
    }
}
