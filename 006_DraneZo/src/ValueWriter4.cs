internal sealed class ValueWriter4 : IRefreshable4 {
	                                    RunLengthTable currentGlyph;

					StreamWrapper glyphWriter;

public ValueWriter4(RunLengthTable _currSelGlyph,StreamWrapper  _glyphWriter) {
		this.currentGlyph = _currSelGlyph;
		this.glyphWriter = _glyphWriter;
	}

	/// <summary>
	/// Always writes a leading zero byte first. Format 0 then copies the raw data bytes; other
	/// formats write one looked-up byte per source entry.
	/// </summary>
	public void Refresh() {
		this.glyphWriter.WriteUInt8(0);
		if (this.currentGlyph.GetFormat() == 0) {
			for (int i = 0; i < this.currentGlyph.GetData().Length; i++) {
				this.glyphWriter.WriteUInt8(this.currentGlyph.GetData()[i]);
			}
			return;
		}
		int num = this.currentGlyph.GetOwner().GetSource().GetCount();
		for (int j = 0; j < num; j++) {
			this.glyphWriter.WriteUInt8(this.currentGlyph.Lookup(j));
		}
	}
}
