using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class PagePlacement
{
   private zzo offset;

   private Frame2 pageSize;

	public Frame2 get_PageSize()
	{
		Frame2 result = pageSize;
		return result;
	}

	public void set_PageSize(Frame2 value)
	{
		// Null is rejected for both the page size and the offset, and the guard reports "size" in
		// both cases.
		ArgumentGuard.ThrowIfNull(value, "size");
		pageSize = value;
	}

	public zzo get_Offset()
	{
		zzo result = offset;
		return result;
	}

	public void set_Offset(zzo value)
	{
		ArgumentGuard.ThrowIfNull(value, "size");
		offset = value;
	}

	/// <summary>
	/// MemberwiseClone copies only references. The size and offset are then replaced by what gexb
	/// and grfu return.
	/// </summary>
	internal PagePlacement Clone()
	{
		PagePlacement placement = (PagePlacement)MemberwiseClone();
		placement.set_PageSize(get_PageSize().gexb());
		placement.set_Offset(get_Offset().grfu());
		return placement;
	}

	public PagePlacement(Frame2 pageSize, zzo offset)
	{
		set_PageSize(pageSize);
		set_Offset(offset);
	}
}
