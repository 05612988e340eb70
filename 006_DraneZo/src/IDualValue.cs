/// <summary>
/// Style context whose value can be read and written both as a number and as text.
/// </summary>
internal interface IDualValue : IStyleContext2
{
	double GetNumber();

	void SetNumber(double value);

	string GetText();

	void SetText(string value);
}
