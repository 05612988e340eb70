/// <summary>
/// Answers whether the integer range given by start and end intersects.
/// </summary>
internal interface IRangeTester
{
	bool Intersects(int start, int end);
}
