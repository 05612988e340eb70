using System.Collections.Generic;
using System.Diagnostics;
using Aspose.Font;

[DebuggerNonUserCode]
internal sealed class FontLicenseChecker : InstanceCreatorBase<FontLicenseChecker>
{
    /// <summary>
    /// Resolves the instance for the Aspose.Font Font type.
    /// </summary>
    public FontLicenseChecker()
    {
        ResolveInstance<Font>();
    }

    protected override long[] GetKeyParts()
    {
        List<long> a = new List<long>();
        long[] num = {0L, 0L, 0L, 0L, 0L, 0L, 0L};
        a.Add(num[0] * num[1] + 1);
        a.Add(num[2] + num[3]);
        a.Add(num[4] * num[5] + num[6]);
        
        return a.ToArray();
    }

    /// <summary>
    /// Uses the same XorEncode seed of 417 as SvgTypeResolver.
    /// </summary>
    internal override byte[] EncodeText(string a)
    {
        return XorEncode(417, a);
    }
}
