/// <summary>
/// Maps three-byte pixels to four-byte output through a shared byte table from ColorTable, writing
/// 255 as every fourth byte.
/// </summary>
internal sealed class CmykLookupConverter : ColorLookupBase
{
    protected override void akcz(byte[] source, int sourceOffset, int count, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int tableOffset = ColorTable.blxl();
        byte[] table = ColorTable.blxn();
        for (int i = 0; i < height; i++)
        {
            int sourceIndex = sourceOffset + this.aylt * i;
            int targetIndex = destinationOffset + destinationStride * i;
            for (int j = 0; j < width; j++)
            {
                byte index = source[sourceIndex++];
                byte index2 = source[sourceIndex++];
                byte index3 = source[sourceIndex++];
                // Each of the three output bytes reads the table at tableOffset, plus the first
                // input byte, plus an amount taken from ColorLookupBase arrays indexed by the
                // second or third byte.
                destination[targetIndex++] = table[tableOffset + index + ColorLookupBase.csrj[index3]];
                destination[targetIndex++] = table[tableOffset + index + IntegerMath.fzgg(ColorLookupBase.csrh[index2] + ColorLookupBase.csri[index3], 16)];
                destination[targetIndex++] = table[tableOffset + index + ColorLookupBase.csrg[index2]];
                destination[targetIndex++] = byte.MaxValue;
            }
        }
    }
}
