/*
 * Exposes an HTML area element to script under its DOM names. Each property reads or writes an
 * element attribute through the base class's GetStyleValue and SetStyleValue, and the string
 * getters fall back to an empty string. The rel token list is built once at construction, and
 * every read of relList returns that same instance.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLAreaElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class AreaElement2 : HtmlElement
{
	internal AreaElement2(ElementContext2 context, DocumentContext document) : base(context, document)
	{
		// Built before any property access so RelList always returns this one instance, bound to
		// the rel attribute name.
		this.relList = BindingHelper.CreateTokenList(this, AttributeNames.Html.Rel);
	}

	[DomName("relList")]
	public TokenList RelList
	{
		get
		{
			return this.relList;
		}
	}

	[DomName("accessKey")]
	public string AccessKey
	{
		get
		{
			return this.GetStyleValue(AttributeNames.Html.AccessKey, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.AccessKey, value);
		}
	}

	[DomName("alt")]
	public string Alt
	{
		get
		{
			return this.GetStyleValue(AttributeNames.Html.Alt, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.Alt, value);
		}
	}

	[DomName("coords")]
	public string Coords
	{
		get
		{
			return this.GetStyleValue(AttributeNames.Html.Coords, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.Coords, value);
		}
	}

	[DomName("href")]
	public string Href
	{
		get
		{
			return this.GetStyleValue(AttributeNames.Html.Href, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.Href, value);
		}
	}

	[DomName("noHref")]
	public bool NoHref
	{
		// Write-only, like TabIndex below: scripts can set this value but the class offers no
		// getter for it.
		set
		{
			this.SetStyleValue(AttributeNames.Html.NoHref, value);
		}
	}

	[DomName("shape")]
	public string Shape
	{
		get
		{
			return this.GetStyleValue(AttributeNames.Html.Shape, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.Shape, value);
		}
	}

	[DomName("tabIndex")]
	public int TabIndex
	{
		set
		{
			this.SetStyleValue(AttributeNames.Html.TabIndex, value);
		}
	}

	[DomName("target")]
	public string Target
	{
		get
		{
			return this.GetStyleValue(AttributeNames.Html.Target, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.Html.Target, value);
		}
	}

	private readonly TokenList relList;
}
