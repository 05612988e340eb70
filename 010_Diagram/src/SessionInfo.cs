/*
 * Plain holder of version numbers, title, author and creation time. Created starts as the local
 * DateTime.Now at construction; the other fields start at their defaults, 0 for the numbers and
 * null for the strings.
 */
using System;

internal sealed class SessionInfo
{
	private int major;
	private int minor;
	private string title;
	private string author;
	private System.DateTime created;
	public SessionInfo()
	{
			created = System.DateTime.Now;
	}
	public System.DateTime GetCreated()
	{
			return created;
	}

	public void SetCreated(System.DateTime value)
	{
			created = value;
	}
	public int GetMajor()
	{
			return major;
	}

	public void SetMajor(int value)
	{
			major = value;
	}
	public int GetMinor()
	{
			return minor;
	}

	public void SetMinor(int value)
	{
			minor = value;
	}
	public string GetTitle()
	{
			return title;
	}

	public void SetTitle(string value)
	{
			title = value;
	}
	public string GetAuthor()
	{
			return author;
	}

	public void SetAuthor(string value)
	{
			author = value;
	}
}
