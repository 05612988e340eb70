/// <summary>
/// Receives attribute name and value pairs through separate add and set calls, each given an owner.
/// </summary>
internal interface IAttributeSink
{
	void AddAttribute(string name, string value, aadg owner);

	void SetAttribute(string name, string value, aadg owner);
}
