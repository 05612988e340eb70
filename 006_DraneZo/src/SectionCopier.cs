/// <summary>
/// Copies one section by reading values from the reader in a fixed order and passing each to a
/// writer setter.
/// </summary>
internal sealed class SectionCopier
{
    private SourceReader reader;
    /// <summary>Initializes a new instance.</summary>
    /// <param name="reader">The source the section is read from.</param>
    public SectionCopier(SourceReader reader)
    {
        this.reader = reader;
    }
    internal void CopySection(TargetWriter writer)
    {
        writer.ecjf(this.reader.dqzr());
        writer.ecjj(this.reader.dqzx());
        // With ecji() zero or below, only the first two values and the final one are copied.
        if (writer.ecji() > 0)
        {
            writer.ecjl(this.reader.dqzy());
            // ecji() of 3 gives four ints, each read using ecjk().
            int[] array = new int[writer.ecji() + 1];
            ArrayHelper.ewle<int>(writer.ecjn(), writer.ecji() + 1);
            for (int i = 0; i <= writer.ecji(); i++)
            {
                array[i] = this.reader.dqzz(writer.ecjk());
            }
            writer.ecjo(array);
            // A last ecjm() entry of 10 means 9 bytes are read.
            int num = writer.ecjm()[writer.ecjm().Length - 1];
            int num2 = num - 1;
            ArrayHelper.ewle<byte>(writer.ecjq(), num2);
            writer.ecjr(this.reader.draa(num2));
        }
        writer.ecjh(this.reader.dqzr() - 1L);
    }
}
