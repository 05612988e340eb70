/// <summary>
/// Holds descriptive strings plus an enabled flag and two integers. CopyFrom copies or clears every
/// field except Index and Level, and those two are left as they are in both cases. AreEquivalent
/// compares only three things: whether Path is set, IsEnabled, and whether Url and Token are both
/// set. Two states whose titles differ can therefore still count as equivalent.
/// </summary>
internal sealed class DocumentState3
{
	public string Label;

	public string Alias;

	public string Source;

	public bool IsEnabled;

	public string Path;

	public string Url;

	public string Token;

	public string Title;

	public string Author;

	public string Summary;

	public string Footer;

	public string Header;

	public string Caption;

	public string Notes;

	public int Index;

	public int Level;

	public void CopyFrom(DocumentState3 a)
	{
		if (a == null)
		{
			Header = null;
			Caption = null;
			Notes = null;
			Path = null;
			Url = null;
			Token = null;
			Title = null;
			Author = null;
			IsEnabled = false;
			Summary = null;
			Footer = null;
			Label = null;
			Alias = null;
			Source = null;
		}
		else
		{
			Label = a.Label;
			Alias = a.Alias;
			Source = a.Source;
			Path = a.Path;
			Url = a.Url;
			Token = a.Token;
			Title = a.Title;
			Author = a.Author;
			Summary = a.Summary;
			Footer = a.Footer;
			IsEnabled = a.IsEnabled;
			Header = a.Header;
			Caption = a.Caption;
			Notes = a.Notes;
		}
	}

	public static bool AreEquivalent(DocumentState3 a, DocumentState3 b)
	{
		if (a == null)
		{
			if (b == null)
			{
				return true;
			}
			return false;
		}
		if (b == null)
		{
			return false;
		}
		if ((a.Path == null) != (b.Path == null))
		{
			return false;
		}
		if (a.IsEnabled != b.IsEnabled)
		{
			return false;
		}
		bool first = a.Url != null && a.Token != null;
		bool second = b.Url != null && b.Token != null;
		return first == second;
	}
}
