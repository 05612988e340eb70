/// <summary>
/// Gets and sets a text label and a short priority value.
/// </summary>
internal interface ILabeled
{
	string GetLabel();

	void SetLabel(string label);

	short GetPriority();

	void SetPriority(short priority);
}
