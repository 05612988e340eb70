/// <summary>
/// Recognises two element kinds: a StyleElement yields its owner descriptor and a ScriptElement2
/// yields its host node. For any other element, including null, each method returns false and
/// leaves the ref argument unchanged.
/// </summary>
internal sealed class ValueResolver4 : IStyleResolver3
{
	public bool TryResolveStyle(Element6 element, ref ResolvedDescriptor descriptor)
	{
		StyleElement style = element as StyleElement;
		if (style == null)
		{
			return false;
		}
		descriptor = StyleElement.StyleElementAccess.GetOwner(style);
		return true;
	}

	public bool TryResolveLayout(Element6 element, ref HostElement host)
	{
		ScriptElement2 script = element as ScriptElement2;
		if (script == null)
		{
			return false;
		}
		host = ScriptElement2.ScriptAccessor.GetHostNode(script);
		return true;
	}
}
