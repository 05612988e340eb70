/*
 * Holds an id, a name and an fyg info object. The constructor creates a fresh fyg, so GetInfo is
 * non-null until SetInfo stores null.
 */
using System.Drawing.Imaging;

internal sealed class RecordHeader10
{
	private long id;

	private string name;

	private fyg info;

	public RecordHeader10()
	{
		info = new fyg();
	}

	public long GetId()
	{
		return id;
	}

	public void SetId(long value)
	{
		id = value;
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public fyg GetInfo()
	{
		return info;
	}

	public void SetInfo(fyg value)
	{
		info = value;
	}
}
