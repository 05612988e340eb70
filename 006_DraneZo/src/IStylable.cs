/// <summary>
/// Configurable XML node that reports whether it carries a style.
/// </summary>
internal interface IStylable : IConfigurable, IXmlNodeAccess
{
	bool HasStyle();
}
