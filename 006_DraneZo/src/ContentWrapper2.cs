/*
 * Wraps a style rule, style sheet or DOM element and records which of the three it is, so callers
 * can branch on GetKind instead of testing types.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class ContentWrapper2
{
	private readonly object wrappedObject;
	private readonly ObjectKind5 kind;

	internal ContentWrapper2(object a)
	{
		wrappedObject = a;
		if (a is ICssStyleRule)
		{
			kind = ObjectKind5.StyleRule;
		}
		else if (a is StyleSheet)
		{
			kind = ObjectKind5.StyleSheet;
		}
		else
		{
			// Any other type throws.
			if (!(a is DomElement))
			{
				throw new NotImplementedException(StringDecoder2.GetString(1580448938));
			}
			kind = ObjectKind5.Element;
		}
	}

	public object GetWrappedObject()
	{
		return wrappedObject;
	}

	public ObjectKind5 GetKind()
	{
		return kind;
	}
}
