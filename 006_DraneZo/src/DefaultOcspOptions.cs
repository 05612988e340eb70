/*
 * Supplies a key size of 4 and fills the given algorithm dictionary. A nested dictionary holding
 * two name entries and the number 16 is wrapped in a second dictionary and added under one key.
 * Two name entries, the number 4 and the number 128 are then added directly to the outer list.
 */
using System.Security;

internal sealed class DefaultOcspOptions : KeyDeriver
{
    protected override int GetKeySize() {
        return 4; // hardcoded
    }
    protected override void ConfigureParameters(INamedNodeCollection algorithmList)
    {
        INamedNodeCollection sha256withRsaParams = new PdfDictionary(RandomSource.akmo());
        sha256withRsaParams.Add(StringTable5.Lookup(-844350987), new PdfName(StringTable5.Lookup(-844351099)));
        sha256withRsaParams.Add(StringTable5.Lookup(-844351703), new PdfName(StringTable5.Lookup(-844351681)));
        sha256withRsaParams.Add(StringTable5.Lookup(-844915297), new PdfNumber(16d));

        // The inner dictionary must be complete before it is wrapped here, because the wrapper
        // stores it under a single key.
        INamedNodeCollection rsassaPssParams = new PdfDictionary(RandomSource.akmo());
        rsassaPssParams.Add(StringTable5.Lookup(-844351081), sha256withRsaParams);
        algorithmList.Add(StringTable5.Lookup(-844202184), rsassaPssParams);

        algorithmList.Add(StringTable5.Lookup(-844349707), new PdfName(StringTable5.Lookup(-844351081)));
        algorithmList.Add(StringTable5.Lookup(-844349702), new PdfName(StringTable5.Lookup(-844351081)));
        algorithmList.Add(StringTable5.Lookup(-844883851), new PdfNumber(4d));

        // The same lookup key also appears in the inner dictionary, so the outer list holds 128
        // under it while the nested one holds 16.
        algorithmList.Add(StringTable5.Lookup(-844915297), new PdfNumber(128d));
    }
}
