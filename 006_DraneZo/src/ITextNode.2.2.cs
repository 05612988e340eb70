/// <summary>
/// PDF element with a node name, a settable node value and its own ToString.
/// </summary>
internal interface ITextNode : IPdfElement
{
	string GetNodeName();

	string GetNodeValue();

	void SetNodeValue(string value);

	string ToString();
}
