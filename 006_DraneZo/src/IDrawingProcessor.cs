/// <summary>
/// Handles the three path kinds through Process overloads, one each for item, record and frame.
/// </summary>
internal interface IDrawingProcessor
{
	void Process(PathItem item);
	void Process(PathRecord record);
	void Process(PathFrame frame);
}
