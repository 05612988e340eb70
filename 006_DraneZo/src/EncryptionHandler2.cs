/// <summary>
/// Builds a document-level encryption handler from a document and a parameter map. The constructor
/// stores the security handler and the options, then the target and the key provider. It then calls
/// CreateHandler, which reads the target and the key provider, and uses the result as both the
/// crypt filter and the attachment filter. EnsureDefaultRecipients fills a missing or empty array
/// entry in the parameter map. SetIsEnabled rebuilds or clears only the attachment filter.
/// </summary>
internal sealed class EncryptionHandler2 : PdfEncryptionHandler2 {
    public EncryptionHandler2(DocumentContext doc, INamedValueMap parameters, string name, DraneZo.Security.ICustomSecurityHandler standardHandler, DraneZo.Security.CertificateEncryptionOptions cryptFilterOptions)
    {
        if (doc == null){
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581117664));
        }

        if (parameters == null){
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581117685));
        }

        this.__nb37674699842b4947c7c72d4(standardHandler);
        this.__n17f68deb8a850202697a4c9e(cryptFilterOptions);
        this.SetEncryptionTarget(doc);
        this.SetKeyProvider(parameters);
        if (name != null){
            this.__ndcfc7a641e1a7bb994115e45(name);
        }

        this.SetCryptFilter(this.CreateHandler());
        this.SetAttachmentFilter(this.GetCryptFilter());
    }
    /// <summary>
    /// When the entry is missing or empty, it is removed and replaced by a new two-element array
    /// that holds the same Latin-1 string of one GenerateDocumentId result twice. The map is cast
    /// to DocumentContext, so it must also be one, or the cast throws.
    /// </summary>
    internal static void EnsureDefaultRecipients(INamedValueMap parameters) {
        var rawSenderInfoArray = parameters.ContainsKey(StringDecoder2.GetString(1580231791)) ? parameters.GetChild(StringDecoder2.GetString(1580231791)).GetSdl() : null;
        if (rawSenderInfoArray == null || rawSenderInfoArray.GetCount() == 0){
            parameters.RemoveChild(StringDecoder2.GetString(1580231791));
            var senderInfo = PdfUtility.BytesToLatin1String(PdfEncryptionHandler2.GenerateDocumentId());
            rawSenderInfoArray = new JsonArrayNode((DocumentContext) parameters, new IStreamObject[]{new EncodedText2((DocumentContext) parameters, senderInfo), new EncodedText2((DocumentContext) parameters, senderInfo)});
            parameters.SetChild(StringDecoder2.GetString(1580231791), (IStreamObject) rawSenderInfoArray);
        }
    }

    internal DocumentEncryption CreateHandler() {
        // When __ndbfec7568912066a204e11eb on the target gives null, no handler is made, and the
        // constructor then stores null as both filters.
        if (this.GetEncryptionTarget().__ndbfec7568912066a204e11eb() == null){
            return null;
        }

        byte[] envelopedSenderInfo = null;
        // Only the first element of the array entry is read and converted to bytes; without that
        // entry, DocumentEncryption.Create receives null.
        if (this.GetKeyProvider().ContainsKey(StringDecoder2.GetString(1580231791))){
            envelopedSenderInfo = PdfUtility.ToByteArray(this.GetKeyProvider().GetChild(StringDecoder2.GetString(1580231791)).GetSdl()[0].GetEpg().ReadLine());
        }

        var securityHandler5 = DocumentEncryption.Create(this.GetEncryptionTarget(), envelopedSenderInfo, this.__nb22408591bd1f1f0b069bc39(), this.__nc8c21d7e25afb0f3929e59cb(), this.__n84788fe01e4935e5b1d63e06());
        // The encryption parameters are reset from the new handler's version each time a handler
        // is built, including when SetIsEnabled turns it on.
        this.SetEncryptionParameters(new FlagSet(securityHandler5.GetVersion()));
        return securityHandler5;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetIsEnabled(bool value) {
        // Disabling clears only the attachment filter; the crypt filter set in the constructor is
        // left as it is.
        this.SetAttachmentFilter(value ? this.CreateHandler() : null);
    }
}
