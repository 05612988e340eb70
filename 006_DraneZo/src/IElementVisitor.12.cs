/// <summary>
/// Visitor with one Visit overload each for oui, fqy and zoi, chosen by static type.
/// </summary>
internal interface IElementVisitor
{
	void Visit(oui element);

	void Visit(fqy element);

	void Visit(zoi element);
}
