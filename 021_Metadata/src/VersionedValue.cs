/// <summary>
/// Base class for a record that tracks its original and its current length.
/// </summary>
internal abstract class VersionedValue : AlignedRecord
{
    /// <summary>
    /// validSize is the length set at construction. size starts equal to it and changes only
    /// through MixValue.
    /// </summary>
    private readonly uint validSize;
    private uint size;
    protected VersionedValue(uint nameSize, uint validSize) : base(nameSize)
    {
        this.validSize = validSize;
        this.size = validSize;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override uint Length()
    {
        return this.size;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool Alignment()
    {
        return false;
    }
    /// <summary>
    /// Reports a change when the current offset differs from the start offset, or when size no
    /// longer equals validSize.
    /// </summary>
    public virtual bool IsChanged()
    {
        uint valSize = this.StartOffset();
        if (valSize != this.CurrentOffset())
        {
            return true;
        }
        return this.validSize != this.size;
    }
    public void MixValue(int diffSize)
    {
        // The new size is the result of HashMixer.Add on the old size and diffSize, and IsChanged
        // compares it against validSize.
        this.size = HashMixer.Add(this.size, diffSize);
    }
}
