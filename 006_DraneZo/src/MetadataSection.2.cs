/// <summary>
/// A section whose Populate builds a two-entry attribute list. "unpack" holds the byte size of the
/// data type as a number, and "useWrapApproach" holds the array operand. The buffer becomes its
/// Data.
/// </summary>
internal sealed class MetadataSection : SectionBase
{
	private readonly ArrayOperand operand;

	private readonly DataType3 dataType;

	internal MetadataSection(ExecutionContext context, Buffer2 buffer, ArrayOperand operand, DataType3 dataType)
		: base(context, context.GetRoot())
	{
		Data = buffer;
		this.operand = operand;
		this.dataType = dataType;
	}

	protected override void Populate()
	{
		AttributeList2 attributes = new AttributeList2(2, false);
		attributes[(AttributeName2)"unpack"] = new FlaggedValue((Value2)DoubleNumber.Create(TypedArrayExtensions.GetByteSize(dataType)), Mode5.Number);
		attributes[(AttributeName2)"useWrapApproach"] = new FlaggedValue((Value2)operand, Mode5.Array);
		SetAttributes(attributes);
	}
}
