/// <summary>
/// Writes markup, CSS rule lists, single CSS rules, or elements with a serialization context, to a
/// TextWriter. Each form has a second overload that also takes IPresentationOptions.
/// </summary>
internal interface IObjectWriter
{
	void Write(IMarkup A_0, System.IO.TextWriter A_1);

	void Write(IMarkup A_0, System.IO.TextWriter A_1, IPresentationOptions A_2);

	void Write(ICssRuleList A_0, System.IO.TextWriter A_1);

	void Write(ICssRuleList A_0, System.IO.TextWriter A_1, IPresentationOptions A_2);

	void Write(ICSSRule A_0, System.IO.TextWriter A_1);

	void Write(ICSSRule A_0, System.IO.TextWriter A_1, IPresentationOptions A_2);

	void WriteWithContext(Element2 A_0, SerializationContext A_1, System.IO.TextWriter A_2);

	void WriteWithContext(Element2 A_0, SerializationContext A_1, System.IO.TextWriter A_2, IPresentationOptions A_3);
}
