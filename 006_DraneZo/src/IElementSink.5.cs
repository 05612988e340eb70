/// <summary>
/// Declares three Accept overloads for distinct value types, plus Complete, which takes no
/// arguments.
/// </summary>
internal interface IElementSink : hgr
{
	void Accept(hca value);

	void Accept(fyq value);

	void Accept(jjc value);

	void Complete();
}
