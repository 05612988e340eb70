/// <summary>
/// Groups a fill, a line and an effect format record, each starting as a fresh instance and
/// replaceable through its setter. Reading must go in the order fill, line, effect: before the
/// effect record reads its data, it takes its kind and a short value from the fill record's header,
/// so the fill record must already be loaded. Writing emits the three records in the same order,
/// with no header step.
/// </summary>
internal sealed class FormatState : BinaryRecord10 {
    private SerializableRecord fillFormat = new SerializableRecord();
    private SavedState2 lineFormat = new SavedState2();
    private PayloadSelector effectFormat = new PayloadSelector();

    public FormatState() {
    }

    internal SerializableRecord GetFillFormat() {
		SerializableRecord fillFormat = this.fillFormat;
		return fillFormat;
	}

	internal void SetFillFormat(SerializableRecord value) {
		this.fillFormat = value;
	}

	internal SavedState2 GetLineFormat() {
		SavedState2 lineFormat = this.lineFormat;
		return lineFormat;
	}

	internal void SetLineFormat(SavedState2 value) {
		this.lineFormat = value;
	}

	internal PayloadSelector GetEffectFormat() {
		PayloadSelector effectFormat = this.effectFormat;
		return effectFormat;
	}

	internal void SetEffectFormat(PayloadSelector value) {
		this.effectFormat = value;
	}

	protected override void ReadContent(System.IO.BinaryReader reader) {
        this.fillFormat.ReadFrom(reader);
		this.GetLineFormat().ReadFrom(reader);
		this.GetEffectFormat().SetKind(this.fillFormat.GetHeader().GetKind());
        ((IShortSink)this.GetEffectFormat().GetPayload()).Write((short)this.fillFormat.GetHeader().GetInstance());
		this.GetEffectFormat().ReadFrom(reader);
	}

	protected override void WriteContent(System.IO.BinaryWriter writer) {
        this.fillFormat.WriteTo(writer);
		this.GetLineFormat().WriteTo(writer);
		this.GetEffectFormat().WriteTo(writer);
	}
}
