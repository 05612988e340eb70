/*
 * Builds sixteen 256-entry lookup tables from a 16-byte key and uses them to transform 16-byte
 * blocks in place. Sign must run before Verify, which reads the tables Sign creates. Sign keeps
 * the existing tables when ArrayCopier.acro(key, data) is true.
 */
using Aspose.Cells.Rendering;

internal sealed class TableBlockCipher : IStateHandler
{
    private byte[] key;

    private StateCodec.KeyState[][] tables;

    public TableBlockCipher()
    {
    }

    public void Sign(byte[] data)
    {
        if (tables == null)
        {
            tables = new StateCodec.KeyState[16][];
        }
        else if (ArrayCopier.acro(key, data))
        {
            return;
        }
        key = ArrayCopier.acrp(data);
        for (int i = 0; i < 16; i++)
        {
            StateCodec.KeyState[] array2 = (tables[i] = new StateCodec.KeyState[256]);
            StateCodec.KeyState[] array3 = array2;
            if (i == 0)
            {
                StateCodec.LoadElement(key, out array3[1]);
                StateCodec.ShiftRight7(ref array3[1]);
            }
            else
            {
                StateCodec.ShiftRight8Into(ref tables[i - 1][1], out array3[1]);
            }
            // Entry 1 comes from the key for table 0, and from the previous table's entry 1
            // otherwise. Entry 2j is MultiplyByX of entry j, and entry 2j+1 XORs in entry 1. This
            // fills indices 1–255 and leaves entry 0 at its default.
            for (int j = 1; j < 128; j++)
            {
                StateCodec.MultiplyByX(ref array3[j], out array3[j << 1]);
                StateCodec.XorElements(ref array3[j << 1], ref array3[1], out array3[(j << 1) + 1]);
            }
        }
    }

    /// <summary>
    /// XORs together the entries that each of the 16 block bytes selects from its own table, and
    /// writes the result back into the block.
    /// </summary>
    public void Verify(byte[] block)
    {
        StateCodec.KeyState[] array = tables[15];
        int index = block[15];
        StateCodec.KeyState state = array[index];
        ulong low = state.Low;
        ulong high = state.High;
        for (int i = 14; i >= 0; i--)
        {
            array = tables[i];
            index = block[i];
            state = array[index];
            low ^= state.Low;
            high ^= state.High;
        }
        StateCodec.WriteElement(low, high, block);
    }
}
