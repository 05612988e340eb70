/*
 * Plain property bag for project-level values: a template, nine text fields, two flags, an owner
 * of type ps and a System.Version. Each pair of Get and Set methods reads or replaces one field
 * directly, with no validation or change notification, so a null passed to a setter is stored as
 * is.
 */
using System;

internal sealed class ProjectMetadata
{
	private ApplicationTemplate template;

	private string title;

	private string description;

	private string author;

	/// <summary>
	/// Both flags stay false until they are set.
	/// </summary>
	private bool isHidden;

	private ps owner;

	private bool isReadOnly;

	/// <summary>
	/// Null until SetVersion is called; System.Version is immutable, so calling the setter again is
	/// the only way to change the stored version.
	/// </summary>
	private Version version;

	private string company;

	private string copyright;

	private string website;

	private string keywords;

	private string comments;

	private string tags;

	public ApplicationTemplate GetTemplate()
	{
		return template;
	}

	public void SetTemplate(ApplicationTemplate value)
	{
		template = value;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public string GetAuthor()
	{
		return author;
	}

	public void SetAuthor(string value)
	{
		author = value;
	}

	public bool GetIsHidden()
	{
		return isHidden;
	}

	public void SetIsHidden(bool value)
	{
		isHidden = value;
	}

	public ps GetOwner()
	{
		return owner;
	}

	public void SetOwner(ps value)
	{
		owner = value;
	}

	public bool GetIsReadOnly()
	{
		return isReadOnly;
	}

	public void SetIsReadOnly(bool value)
	{
		isReadOnly = value;
	}

	public Version GetVersion()
	{
		return version;
	}

	public void SetVersion(Version value)
	{
		version = value;
	}

	public string GetCompany()
	{
		return company;
	}

	public void SetCompany(string value)
	{
		company = value;
	}

	public string GetCopyright()
	{
		return copyright;
	}

	public void SetCopyright(string value)
	{
		copyright = value;
	}

	public string GetWebsite()
	{
		return website;
	}

	public void SetWebsite(string value)
	{
		website = value;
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

	public string GetTags()
	{
		return tags;
	}

	public void SetTags(string value)
	{
		tags = value;
	}
}
