/// <summary>
/// Holds an on/off flag with an IV and a key byte array; the accessors read and replace these three
/// fields directly, with no copying or checks.
/// </summary>
internal sealed class CipherState
{
    private bool enabled;
    private byte[] iv;
    private byte[] key;

    /// <summary>
    /// Starts with an 8-byte IV and a 4-byte key so neither getter returns null; enabled stays
    /// false until SetEnabled is called.
    /// </summary>
    public CipherState() : base()
    {
        byte[] ivBytes;
        ivBytes = new byte[8];
        this.SetIv(ivBytes);
        byte[] keyBytes;
        keyBytes = new byte[4];
        this.SetKey(keyBytes);
    }

    internal bool GetEnabled()
    {
        bool result;
        result = this.enabled;
        return result;
    }

    internal void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    /// <summary>
    /// Returns the stored array itself, so a caller's changes to its bytes alter this state.
    /// </summary>
    internal byte[] GetIv()
    {
        byte[] result;
        result = this.iv;
        return result;
    }

    internal void SetIv(byte[] value)
    {
        this.iv = value;
    }

    internal byte[] GetKey()
    {
        byte[] result;
        result = this.key;
        return result;
    }

    internal void SetKey(byte[] value)
    {
        this.key = value;
    }
}
