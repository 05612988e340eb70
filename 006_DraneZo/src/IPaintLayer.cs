/// <summary>
/// Layout node exposing three brush slots, each with its own enabled flag, plus offset, size and
/// extent values, an index computation and frame application.
/// </summary>
internal interface IPaintLayer : ILayoutNode2, Argument2
{
	int ComputeIndex(int index, OperandBase operand);
	void ApplyFrame(Segment segment);
	AlignmentKind GetPrimaryBrush();
	bool IsPrimaryEnabled();
	AlignmentKind GetSecondaryBrush();
	bool IsSecondaryEnabled();
	AlignmentKind GetTertiaryBrush();
	bool IsTertiaryEnabled();
	Node6 GetOffset();
	Node6 GetSize();
	Node6 GetExtent();
}
