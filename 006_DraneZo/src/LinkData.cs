/// <summary>
/// Stores a caption, description, footer, prefix, suffix and a style object, and offers them to the
/// style catalog interface as sheet entries and rules. GetSheets yields three name/value pairs: the
/// caption, the description and one fixed value; footer, prefix and suffix are never included.
/// GetRules returns a single child node whose catalog is the stored style.
/// </summary>
internal sealed class LinkData : IStyleCatalog {
	private string caption;
	private string description;
	private string footer;
	private string prefix;
	private string suffix;
	private ypk style;

	public ypk GetStyle() => style;

	public void SetStyle(ypk a) {
		style = a;
	}

	public string GetCaption() => caption;

	public void SetCaption(string a) {
		caption = a;
	}

	public string GetDescription() => description;

	public void SetDescription(string a) {
		description = a;
	}

	public string GetFooter() => footer;

	public void SetFooter(string a) {
		footer = a;
	}

	public string GetPrefix() => prefix;

	public void SetPrefix(string a) {
		prefix = a;
	}

	public string GetSuffix() => suffix;

	public void SetSuffix(string a) {
		suffix = a;
	}

	public NameValuePair2[] GetSheets() {
		System.Collections.Generic.List<NameValuePair2> a = new System.Collections.Generic.List<NameValuePair2>();
		a.Add(new NameValuePair2(string.Empty, StringTable5.Lookup(-844728622), caption, string.Empty));
		a.Add(new NameValuePair2(string.Empty, StringTable5.Lookup(-844747323), description, string.Empty));
		a.Add(new NameValuePair2(string.Empty, StringTable5.Lookup(-844747364), StringTable5.Lookup(-844728503), string.Empty));
		return a.ToArray();
	}

	public ChildNode2[] GetRules() {
		// The cast throws if the stored style does not implement IStyleCatalog; a null style
		// passes through as null.
		return new ChildNode2[] {
			new ChildNode2(StringTable5.Lookup(-844728473), StringTable5.Lookup(-844728465), (IStyleCatalog)style, StringTable5.Lookup(-844728449)),
		};
	}
}
