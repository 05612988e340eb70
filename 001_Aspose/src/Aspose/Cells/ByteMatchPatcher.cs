/*
 * Rewrites one token in a formula byte buffer in place: when the token at the reader's position
 * has the expected kind and both its values equal the old pair, the new pair is written over them.
 */
namespace Aspose.Cells
{
    internal sealed class ByteMatchPatcher : ReaderHandler
    {
        private readonly int oldSheet;
		private readonly int newSheet;
		private readonly int oldIndex;
		private readonly int newIndex;
		/// <summary>
		/// Arguments come as old sheet, old index, new sheet, new index.
		/// </summary>
		internal ByteMatchPatcher(FormulaTokenReader reader, int sheet1, int index1, int sheet2, int index2) : base(reader)
		{
			this.oldSheet = sheet1;
			this.newSheet = sheet2;
			this.oldIndex = index1;
			this.newIndex = index2;
		}
		public override bool ApplyPatch()
		{
			FormulaTokenReader reader = this.buxw;
			byte[] data = reader.GetBuffer();
			int recordOffset = reader.GetTokenPos();
			// Other token kinds are stepped over by six bytes and left untouched.
			if (data[recordOffset + 1] != 25)
			{
				reader.SkipSixBytes();
				return false;
			}
			this.buxw.SkipExtendedAttr();
			if (BitFieldHelper.bejy(data, recordOffset) == this.oldSheet && BitFieldHelper.bejz(data, recordOffset) == this.oldIndex)
			{
				BitFieldHelper.bejy(data, recordOffset, this.newSheet, this.newIndex);
			}
			return false;
		}
	}
}
