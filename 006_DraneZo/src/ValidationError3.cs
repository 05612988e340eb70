/// <summary>
/// Exception with separate title, detail and hint texts, each empty until set. The setters leave
/// the base Message unchanged.
/// </summary>
internal sealed class ValidationError3 : System.Exception
{
	private string title = string.Empty;

	private string detail = string.Empty;

	private string hint = string.Empty;

	public string GetTitle()
	{
		return title;
	}

	public string GetDetail()
	{
		return detail;
	}

	public string GetHint()
	{
		return hint;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public void SetDetail(string value)
	{
		detail = value;
	}

	public void SetHint(string value)
	{
		hint = value;
	}
}
