/// <summary>
/// Holds an initialization flag and two byte arrays, created as an 8-byte and a 4-byte array,
/// behind plain get and set methods.
/// </summary>
internal sealed class KeyMaterial2
{
    // Fields
    private bool isInitialized;
    private byte[] primaryBlock;
    private byte[] secondaryBlock;

    // Methods
    public KeyMaterial2()
    {
        var key = new byte[8];
        this.SetPrimaryBlock(key);
        var iv = new byte[4];
        this.SetSecondaryBlock(iv);
    }

    internal bool GetIsInitialized()
    {
        return this.isInitialized;
    }

    internal void SetIsInitialized(bool value)
    {
        this.isInitialized = value;
    }

    internal byte[] GetPrimaryBlock()
    {
        return this.primaryBlock;
    }

    /// <summary>
    /// Stores the given array reference itself, so later changes the caller makes to that array
    /// show here.
    /// </summary>
    internal void SetPrimaryBlock(byte[] value)
    {
        this.primaryBlock = value;
    }

    internal byte[] GetSecondaryBlock()
    {
        return this.secondaryBlock;
    }

    internal void SetSecondaryBlock(byte[] value)
    {
        this.secondaryBlock = value;
    }
}
