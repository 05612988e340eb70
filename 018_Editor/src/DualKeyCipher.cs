/// <summary>
/// Keeps two nt values built from the cert and priv bytes; Process wraps the input as an nt, passes
/// secondKey then firstKey to icc, returns ice's bytes, and calls ici on both nt values.
/// </summary>
internal sealed class DualKeyCipher
{
    internal nt firstKey;
    internal nt secondKey;

    public DualKeyCipher(byte[] cert, byte[] priv)
    {
        this.firstKey = new nt(cert);
        this.secondKey = new nt(priv);
    }

    public byte[] Process(byte[] saved)
    {
        nt input = new nt(saved);
        nt result = input.icc(this.secondKey, this.firstKey);
        byte[] ret = result.ice();
        input.ici();
        result.ici();
        return ret;
    }

    public nt GetFirstKey()
    {
        return this.firstKey;
    }

    public nt GetSecondKey()
    {
        return this.secondKey;
    }
}
