/// <summary>
/// FormulaRecordReader for one LayerMem, built from either a BlockSegment's data or a raw byte
/// array; both constructors pass layerMem.aeed() and 4 to the base. One override reads LayerMember
/// at 0, 0, and OnEndRead then passes LayerMember.Ufev to ResolveUnitReference with 0.
/// </summary>
internal sealed class LayerMemberHandler : FormulaRecordReader
{
	private Aspose.Diagram.LayerMem layerMem;

	private byte[] data;

	public LayerMemberHandler(DocumentContext2 context, Aspose.Diagram.LayerMem layerMem, BlockSegment segment) : base(context, segment.GetData(), layerMem.aeed(), 4)
	{
		this.layerMem = layerMem;
		data = segment.GetData();
	}

	public LayerMemberHandler(DocumentContext2 context, Aspose.Diagram.LayerMem layerMem, byte[] data) : base(context, data, layerMem.aeed(), 4)
	{
		this.layerMem = layerMem;
		this.data = data;
	}

	protected override void OnEndRead()
	{
		ResolveUnitReference(layerMem.LayerMember.Ufev, 0);
		return;
	}

	protected override void __n7fb7938691605ba2e77dbec2()
	{
		ReadLayerMember();
		return;
	}

	private void ReadLayerMember()
	{
		ReadValue(layerMem.LayerMember, 0, 0);
	}
}
