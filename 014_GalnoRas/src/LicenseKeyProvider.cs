/*
 * Specializes InstanceCreatorBase for this type. The constructor calls ResolveInstance with
 * AsposeException as the type argument, TargetTokens supplies four fixed numbers, and EncodeText
 * delegates to XorEncode with a constant.
 */
using Aspose.Email;
using System.Collections.Generic;

internal sealed class LicenseKeyProvider : InstanceCreatorBase<LicenseKeyProvider>
{
    public LicenseKeyProvider()
    {
        ResolveInstance<AsposeException>();
    }

    protected override long[] TargetTokens()
    {
        // A new array is built on every call, so a caller may change it without affecting later
        // calls.
        return new List<long> {
            5185881313638174555L,
            4959137628238922917L,
            3139819267838592250L,
            6502984783339276723L
        }.ToArray();
    }

    internal override byte[] EncodeText(string text)
    {
        return XorEncode(30, text);
    }
}
