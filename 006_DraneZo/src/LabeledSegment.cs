/// <summary>
/// Extends ChangeArgs, which receives left and right, with a base value, an offset, a count, a
/// label and a default flag. The constructor stores key as the base value, generation as the offset
/// and mask as the count. The flag is false unless the six-argument constructor sets it, and the
/// label stays null until SetLabel is called. GetOffset, GetCurrentOffset and ReadOffset all return
/// the same field, which SetOffset replaces and AdvanceOffset increments.
/// </summary>
internal class LabeledSegment : ChangeArgs
{
    private string label;
    private bool isDefault;
    private int count;
    private int baseValue;
    private int offset;

    public LabeledSegment(int key, int generation, int left, int right, int mask)
        : base(left, right)
    {
        this.isDefault = false;
        baseValue = key;
        offset = generation;
        count = mask;
    }

    public LabeledSegment(int key, int generation, int left, int right, int mask, bool isDefault)
        : this(key, generation, left, right, mask)
    {
        this.isDefault = isDefault;
    }

    public virtual string GetLabel()
    {
        return label;
    }

    public virtual int GetOffset()
    {
        return offset;
    }

    public virtual int GetCount()
    {
        return count;
    }

    public virtual int GetBase()
    {
        return baseValue;
    }

    public virtual int GetCurrentOffset()
    {
        return offset;
    }

    public virtual void SetLabel(string value)
    {
        label = value;
    }

    public virtual void SetBase(int value)
    {
        baseValue = value;
    }

    public virtual void SetOffset(int value)
    {
        offset = value;
    }

    public virtual void AdvanceOffset(int value)
    {
        offset += value;
    }

    public int ReadOffset()
    {
        return offset;
    }
}
