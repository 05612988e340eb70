/*
 * Configures a standard security handler: it writes two numeric entries, 2 and 128, into the
 * parameter dictionary, returns 3 from GetKeySize, and computes the owner value before the user
 * value, because the user computation takes the owner value as an input.
 */
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

internal class KeyDeriver : StandardSecurityHandler
{
    protected override int GetKeySize()
    {
        return 3;
    }

    protected override void ConfigureParameters(INamedNodeCollection dictionary)
    {
        dictionary.Add(StringTable5.Lookup(-844883851), new PdfNumber(2d));

        dictionary.Add(StringTable5.Lookup(-844915297), new PdfNumber(128d));
    }

    protected override void ComputeKeys(string user, string owner, INamedNodeCollection dictionary)
    {
        ownerValue = this.ComputeOwnerValue(user, owner);

        userValue = CryptoAlgorithmMapper.ComputeUserValue(MathHelper.GetBytes(user), GetKeyLength(), (byte)GetKeySize(), permissions, RandomSource.GetFirstId(), RandomSource.GetSecondId(), ownerValue, digest);
    }

    /// <summary>
    /// Encrypts the padded user password with RC4 under a key derived from the owner password, then
    /// applies 19 more RC4 passes whose keys are that key XORed with the pass numbers 1 through 19,
    /// for 20 passes in all.
    /// </summary>
    private byte[] ComputeOwnerValue(string user, string owner)
    {
        byte[] ownco = CryptoAlgorithmMapper.ComputeOwnerKey(MathHelper.GetBytes(owner), GetKeyLength(), (byte)GetKeySize(), digest);
        byte[] fbytes = Rc4Cipher.Apply(CryptoAlgorithmMapper.PadPassword(MathHelper.GetBytes(user)), ownco);
        for (byte i = 0; i < 19; i++)
        {
            fbytes = Rc4Cipher.Apply(fbytes, CryptoAlgorithmMapper.XorKey(ownco, (byte)(i + 1)));
        }
        return fbytes;
    }
}
