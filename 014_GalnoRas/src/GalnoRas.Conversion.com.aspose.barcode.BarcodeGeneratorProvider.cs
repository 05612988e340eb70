/*
 * Binds the generic instance creator to the barcode generator. The constructor has the base
 * resolve that type, and the two overrides give the base its key parts and its text encoding.
 */
using System.Collections.Generic;
using Aspose.BarCode.Generation;

internal sealed class BarcodeGeneratorProvider : InstanceCreatorBase<BarcodeGeneratorProvider> {
    public BarcodeGeneratorProvider() {
        this.ResolveInstance<BarcodeGenerator>();
    }
    protected override long[] GetKeyParts() {
        List<long> a = new List<long>();
        long[] b = new long[] {
            0L, 0L, 0L,
            0L, 0L, 0L,
            0L, 0L
        };
        // Each part is the sum of one adjacent pair, so the eight entries become four parts.
        long c = b[0] + b[1];
        long d = b[2] + b[3];
        long e = b[4] + b[5];
        long f = b[6] + b[7];
        a.Add(c);
        a.Add(d);
        a.Add(e);
        a.Add(f);
        return a.ToArray();
    }
    internal override byte[] EncodeText(string a) {
        return InstanceCreatorBase<BarcodeGeneratorProvider>.XorEncode(113, a);
    }
}
