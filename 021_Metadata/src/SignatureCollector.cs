/*
 * Document visitor that, when a document visit starts, converts the document's digital signatures
 * into the library's DigitalSignature type and keeps them for GetSignatures.
 */
using System.Collections.Generic;
using ZenbeMex.Saving;
using GalnoRas.Metadata.Standards.Signing;

internal sealed class SignatureCollector : DocumentVisitorBase
{
    private readonly DigitalSignatureConverter2 service;
    private List<DigitalSignature> package;

    public SignatureCollector()
    {
        this.service = new DigitalSignatureConverter2();
    }

    /// <summary>
    /// Null until a document visit has started; each new visit replaces the list.
    /// </summary>
    public List<DigitalSignature> GetSignatures()
    {
        return this.package;
    }

    private void SetSignatures(List<DigitalSignature> value)
    {
        this.package = value;
    }

    /// <inheritdoc/>
    public override global::ZenbeMex.VisitorAction VisitDocumentStart(global::ZenbeMex.Document doc)
    {
        this.LoadSignatures(doc);
        return base.VisitDocumentStart(doc);
    }

    private void LoadSignatures(global::ZenbeMex.Document doc)
    {
        this.SetSignatures(new List<DigitalSignature>());
        foreach (global::ZenbeMex.DigitalSignatures.DigitalSignature sign in doc.DigitalSignatures)
        {
            // A signature that fails to convert is skipped silently, so the list may be shorter
            // than doc.DigitalSignatures.
            try
            {
                this.GetSignatures().Add(this.service.Convert(sign));
            }
            catch
            {
            }
        }
    }

    /// <inheritdoc/>
    public override void OnEnd()
    {
    }
}
