/// <summary>
/// Contract for reading and writing a string label and a short code as separate values.
/// </summary>
internal interface ICodeHolder
{
	string GetLabel();
	void SetLabel(string label);
	short GetCode();
	void SetCode(short code);
}
