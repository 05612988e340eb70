/// <summary>
/// Two boolean queries, plus adding and removing string values.
/// </summary>
internal interface IFlaggedValues
{
	bool IsEnabled();

	bool IsVisible();

	void AddValue(string value);

	void RemoveValue(string value);
}
