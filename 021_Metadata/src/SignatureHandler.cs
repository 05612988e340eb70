/*
 * Handles digital signatures of the document reached through GetContext(): Process strips any
 * signature, and GetDigitalSignatures converts the document's native signatures into
 * DigitalSignature objects.
 */
using GalnoRas.Metadata.Standards.Signing;
using System.Collections.Generic;

internal sealed class SignatureHandler : StateBase
{
    private readonly DigitalSignatureConverter converter;
    public SignatureHandler(WorkbookLoader handler)
        : base(handler)
    {
        this.converter = new DigitalSignatureConverter();
    }

    public override void Process()
    {
        if (this.GetContext().GetDocument().IsDigitallySigned)
        {
            this.GetContext().GetDocument().RemoveDigitalSignature();
        }
    }

    public DigitalSignature[] GetDigitalSignatures()
    {
        if (!this.GetContext().GetDocument().IsDigitallySigned)
        {
            return null;
        }

        DigitalSignature[] signatures;
        Aspose.Cells.DigitalSignatures.DigitalSignatureCollection signaturesCollection = this.GetContext().GetDocument().GetDigitalSignature();
        var sigList = new List<DigitalSignature>();
        // A signature whose conversion throws is skipped, so the result may hold fewer entries
        // than the collection.
        foreach (Aspose.Cells.DigitalSignatures.DigitalSignature nativeSignature in signaturesCollection)
        {
            try
            {
                sigList.Add(this.converter.ConvertSignature(nativeSignature));
            }
            catch
            {
                // Ignored
            }
        }

        // Null is returned both for an unsigned document and when no signature converted, never an
        // empty array.
        if (sigList.Count > 0)
        {
            signatures = sigList.ToArray();
        }
        else
        {
            signatures = null;
        }

        return signatures;
    }
}
