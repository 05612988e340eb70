/// <summary>
/// Exposes the applet element's attributes to scripts under their DOM names. Each property reads or
/// writes one attribute through GetStyleValue and SetStyleValue, keyed by an AttributeNames.Html
/// constant. Every string getter passes an empty string as the default value. Height and Width are
/// handled as strings like the other attributes, so any units or percentages pass through as
/// written and are not converted to numbers.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Scriptable]
[DomName("HTMLAppletElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class HtmlAppletElement : HtmlElement {
	[DomName("align")]
	public string Align {
		get {
			return GetStyleValue(AttributeNames.Html.Align, string.Empty);
		}
		set {
			SetStyleValue(AttributeNames.Html.Align, value);
		}
	}

	[DomName("alt")]
	public string Alt {
		get {
			return GetStyleValue(AttributeNames.Html.Alt, string.Empty);
		}
		set {
			SetStyleValue(AttributeNames.Html.Alt, value);
		}
	}

	[DomName("archive")]
	public string Archive {
		get {
			return GetStyleValue(AttributeNames.Html.Archive, string.Empty);
		}
		set {
			SetStyleValue(AttributeNames.Html.Archive, value);
		}
	}

	[DomName("code")]
	public string Code {
		get {
			return GetStyleValue(AttributeNames.Html.Code, string.Empty);
		}
		set {
			SetStyleValue(AttributeNames.Html.Code, value);
		}
	}

	[DomName("codeBase")]
	public string CodeBase {
		get {
			return GetStyleValue(AttributeNames.Html.CodeBase, string.Empty);
		}
		set {
			SetStyleValue(AttributeNames.Html.CodeBase, value);
		}
	}

	[DomName("height")]
	public string Height {
		get {
			return GetStyleValue(AttributeNames.Html.Height, string.Empty);
		}
		set {
			SetStyleValue(AttributeNames.Html.Height, value);
		}
	}

	/// <summary>
	/// Hspace and Vspace have setters only, so scripts can assign them but this class offers no
	/// getter. The int is passed straight to SetStyleValue without being turned into a string here.
	/// </summary>
	[DomName("hspace")]
	public int Hspace {
		set {
			SetStyleValue(AttributeNames.Html.Hspace, value);
		}
	}

	[DomName("name")]
	public string Name {
		get {
			return GetStyleValue(AttributeNames.Html.Name, string.Empty);
		}
		set {
			SetStyleValue(AttributeNames.Html.Name, value);
		}
	}

	[DomName("object")]
	public string Object {
		get {
			return GetStyleValue(AttributeNames.Html.Object, string.Empty);
		}
		set {
			SetStyleValue(AttributeNames.Html.Object, value);
		}
	}

	[DomName("vspace")]
	public int Vspace {
		set {
			SetStyleValue(AttributeNames.Html.Vspace, value);
		}
	}

	[DomName("width")]
	public string Width {
		get {
			return GetStyleValue(AttributeNames.Html.Width, string.Empty);
		}
		set {
			SetStyleValue(AttributeNames.Html.Width, value);
		}
	}
}
