/// <summary>
/// Resolves style and script elements to their hosts through out-style ref parameters.
/// </summary>
internal sealed class ResourceMatcher : IStyleResolver3
{
	public bool TryResolveStyle(Element6 element, ref ResolvedDescriptor descriptor)
	{
		SvgStyleElement2 styleElement = element as SvgStyleElement2;
		if (styleElement != null)
		{
			// On a match the ref is filled and true is returned. On a miss the ref is left
			// untouched.
			descriptor = SvgStyleElement2.HostAccessor.GetHost(styleElement);
			return true;
		}
		return false;
	}

	public bool TryResolveLayout(Element6 element, ref HostElement host)
	{
		SvgScriptElement scriptElement = element as SvgScriptElement;
		if (scriptElement != null)
		{
			host = SvgScriptElement.HostAccessor.GetHost(scriptElement);
			return true;
		}
		return false;
	}
}
