/// <summary>
/// Splits a CompressedData into operands: the first two are wrapped in yoa and gta, the third is
/// kept as it is, and a fourth is kept only when gdpy() is greater than 3.
/// </summary>
internal sealed class OperandSet
{
    private readonly yoa first;
    private readonly gta second;
    private readonly CompressedData third;
    private readonly CompressedData fourth;

    public OperandSet(CompressedData a)
    {
        first = new yoa(a[0]);
        second = new gta(a[1]);
        third = a[2];
        if (a.gdpy() > 3)
        {
            fourth = a[3];
        }
    }

    public yoa GetFirstOperand()
    {
        return this.first;
    }

    public CompressedData GetThirdOperand()
    {
        return this.third;
    }
}
