/// <summary>
/// Plain holder of document properties, with get and set methods and no checks on any value. The
/// text fields start as empty strings rather than null, level starts at int.MinValue rather than 0,
/// and the BOOL flag starts at its type's default. The setters accept null, so the getters can
/// return null after a set.
/// </summary>
internal sealed class DocumentProperties3
{
	private string title = string.Empty;
	private string subject = string.Empty;
	private string keywords = string.Empty;
	private string comments = string.Empty;
	private string category = string.Empty;
	private int level = int.MinValue;
	private Aspose.Diagram.BOOL flag;
	public DocumentProperties3()
	{
	}

	public string GetTitle()
	{
			return title;
	}

	public void SetTitle(string value)
	{
			title = value;
	}
	public string GetSubject()
	{
			return subject;
	}

	public void SetSubject(string value)
	{
			subject = value;
	}
	public string GetKeywords()
	{
			return keywords;
	}

	public void SetKeywords(string value)
	{
			keywords = value;
	}
	public string GetComments()
	{
			return comments;
	}

	public void SetComments(string value)
	{
			comments = value;
	}
	public string GetCategory()
	{
			return category;
	}

	public void SetCategory(string value)
	{
			category = value;
	}
	public int GetLevel()
	{
			return level;
	}

	public void SetLevel(int value)
	{
			level = value;
	}
	public Aspose.Diagram.BOOL GetFlag()
	{
			return flag;
	}

	public void SetFlag(Aspose.Diagram.BOOL value)
	{
			flag = value;
	}
}
