/// <summary>
/// Compares the bytes held by a BitStreamWriter with the target's jkt() values and returns them as
/// an int array. It sets flags in FlagStore on any mismatch and after the comparison. The writer
/// can be replaced through SetDocument.
/// </summary>
internal sealed class SignatureChecker
{
    private BitStreamWriter writer;
    internal SignatureChecker(BitStreamWriter writer)
    {
        this.writer = writer;
    }
    internal int[] ComputeChecksum(uint first, uint second)
    {
        int[] result = new int[writer.GetWrittenData().Length];
        if (result.Length > 0) result[0] = (int)(first + second);
        if (writer.GetWrittenData().Length > 0 && writer.GetWrittenData().CanRead)
        {
            // Only the first half plus one of the bytes are compared and copied. For example, 10
            // bytes gives count 6, which fills result[0..5] and leaves the rest zero. result[0]
            // keeps first + second only when the stream cannot be read.
            int count = (int)(writer.GetWrittenData().Length / 2) + 1;
            byte[] data = writer.GetWrittenData().ToArray();
            for (int index = 0; index < count; index++)
            {
                if (data[index] != (byte)writer.GetTarget().jkt()[index])
                {
                    FlagStore.SetSignatureInvalidFlag(150);
                }
                result[index] = data[index];
            }
            FlagStore.SetMethodCalledFlag2(false);
        }
        return result;
    }
    internal BitStreamWriter Document()
    {
        return writer;
    }
    internal void SetDocument(BitStreamWriter value)
    {
        writer = value;
    }
}
