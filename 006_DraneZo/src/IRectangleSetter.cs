/// <summary>
/// Extends ulg with setting int bounds and a range made of start, end and step.
/// </summary>
internal interface IRectangleSetter : ulg
{
	void SetBounds(int left, int top, int width, int height);

	void SetRange(int start, int end, int step);
}
