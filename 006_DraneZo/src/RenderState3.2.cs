using System.Collections.Generic;

/// <summary>
/// Holds plain values only. The setters store whatever they are given, with no range checks on the
/// ints.
/// </summary>
internal sealed class RenderState3
{
   private mcf target;

   private int mode;

   private int level;

   private int depth;

   private int offset;

   private int limit;

   /// <summary>
   /// Both lists start empty, but set_Items and set_Entries can replace them with any list, null
   /// included.
   /// </summary>
   private List<FileProfile> items = new List<FileProfile>();

   private List<RtfPicture> entries = new List<RtfPicture>();

	public mcf get_Target()
	{
		mcf result = target;
		return result;
	}

	public void set_Target(mcf value)
	{
		target = value;
	}

	public int get_Mode()
	{
		int result = mode;
		return result;
	}

	public void set_Mode(int value)
	{
		mode = value;
	}

	public int get_Level()
	{
		int result = level;
		return result;
	}

	public void set_Level(int value)
	{
		level = value;
	}

	public int get_Depth()
	{
		int result = depth;
		return result;
	}

	public void set_Depth(int value)
	{
		depth = value;
	}

	public int get_Offset()
	{
		int result = offset;
		return result;
	}

	public void set_Offset(int value)
	{
		offset = value;
	}

	public int get_Limit()
	{
		int result = limit;
		return result;
	}

	public void set_Limit(int value)
	{
		limit = value;
	}

	/// <summary>
	/// This returns the stored list itself, so changes made by the caller are seen by this object.
	/// </summary>
	public List<FileProfile> get_Items()
	{
		List<FileProfile> result = items;
		return result;
	}

	public void set_Items(List<FileProfile> value)
	{
		items = value;
	}

	public List<RtfPicture> get_Entries()
	{
		List<RtfPicture> result = entries;
		return result;
	}

	public void set_Entries(List<RtfPicture> value)
	{
		entries = value;
	}
}
