/// <summary>
/// Cursor over mdm items with Advance, GetCurrent and two end checks, HasMore and IsAtEnd.
/// </summary>
interface ISectionCursor
{
	void Advance();

	bool HasMore();

	bool IsAtEnd();

	mdm GetCurrent();
}
