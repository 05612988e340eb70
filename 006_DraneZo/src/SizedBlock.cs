/// <summary>
/// Carries an integer size value on a Pair6 base built from 5 and 9.
/// </summary>
internal sealed class SizedBlock : Pair6
{
    private int sizeValue;

    public SizedBlock(int sizeValue)
      : base(5, 9)
    {
        this.sizeValue = sizeValue;
    }

    public int GetSizeValue() {
        return this.sizeValue;
    }
}
