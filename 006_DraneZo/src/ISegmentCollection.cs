/// <summary>
/// Position tracker with indexed start and end points, an entity, and range formatting by index or
/// by TextPosition.
/// </summary>
internal interface ISegmentCollection : IPositionTracker
{
	TextPosition GetStartPoint(int A_0);

	TextPosition GetEndPoint(int A_0);

	INamedEntity GetEntity();

	string FormatRange(int A_0, int A_1);

	string FormatRange(TextPosition A_0, TextPosition A_1);
}
