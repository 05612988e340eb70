/// <summary>
/// Writes the offset-carrying operators of a CFF font dictionary with zero placeholder operands,
/// recording in fontContext where each placeholder starts, relative to baseOffset. A dictionary
/// without a parent gets the Encoding, charset, CharStrings and Private entries, plus FDArray and
/// FDSelect for CID fonts. A dictionary with a parent gets only a Private entry, stored in the font
/// dict selected by level. -1 in encodingOffset marks that no Encoding entry was written.
/// </summary>
internal sealed class TimingRecorder : FontDictionaryWriter
{
    protected override void WriteContent(FontParseState state, long baseOffset)
    {
        if (this.parent == null)
        {
            // The Encoding entry (operator 16) is written only while state is not ready.
            if (!this.state.IsReady())
            {
                this.fontContext.encodingOffset = this.output.GetPosition() - baseOffset;
                this.WriteOffsetEntry(0L, 16, false);
            }
            else
            {
                this.fontContext.encodingOffset = -1L;
            }
            this.fontContext.charsetOffset = this.output.GetPosition() - baseOffset;
            this.WriteOffsetEntry(0L, 15, false);
            this.fontContext.charStringsOffset = this.output.GetPosition() - baseOffset;
            this.WriteOffsetEntry(0L, 17, false);
            this.fontContext.privateOffset = this.WritePrivateEntry(0, (int)this.fontContext.privateSize) - baseOffset;
            // FDArray and FDSelect use the escaped two-byte operators 12 36 and 12 37.
            if (this.state.IsReady() && this.fontContext.font.GetCidInfo() != null)
            {
                this.fontContext.fdArrayOffset = this.output.GetPosition() - baseOffset;
                this.WriteOffsetEntry(0L, 36, true);
                this.fontContext.fdSelectOffset = this.output.GetPosition() - baseOffset;
                this.WriteOffsetEntry(0L, 37, true);
                return;
            }
        }
        else
        {
            this.fontContext.fontDicts[this.level].privateOffset = this.WritePrivateEntry(0, (int)this.fontContext.fontDicts[this.level].privateSize) - baseOffset;
        }
    }

    private void WriteOffsetEntry(long offset, byte op, bool escaped)
    {
        // The operand is always encoded through EncodeInt32.
        byte[] value = CffFontUtil.EncodeInt32((int)offset);
        this.output.WriteBytes(value);
        this.WriteOperator(op, escaped);
    }

    private long WritePrivateEntry(int offset, int size)
    {
        this.WriteNumber((long)size);
        // The position is taken after the size operand, so the returned value points at the offset
        // operand.
        long result = this.output.GetPosition();
        this.WriteOffsetEntry((long)offset, 18, false);
        return result;
    }
}
