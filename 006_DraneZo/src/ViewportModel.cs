/*
 * Holds viewport geometry whose defaults are filled lazily. Start, end, orientation, offset and
 * padding are set by InitializeDefaults the first time any of their accessors or CreateCopy runs,
 * and the initializer delegate is then cleared. Mode, settings, source and the enabled flag are
 * outside this scheme and are read and set directly, with mode starting as Auto and settings as a
 * new PageMargins2.
 */
#pragma warning disable
#pragma warning restore CS1591

using System;

internal sealed class ViewportModel : BuilderBase, ISpanHolder, ValueContext
{
	private Action initializer;
	
	private LineSegment2 start;
	
	private BooleanFlag orientation;
	
	private LineSegment2 end;
	
	private Quantity3 offset;
	
	private Quantity3 padding;
	
	private ViewportMode mode;
	
	private PageMargins2 settings;
	
	private ViewportSource source;
	
	private bool isEnabled;
	
	public ViewportModel()
	{
		SetSettings(new PageMargins2());
		SetMode(ViewportMode.Auto);
		initializer = new Action(InitializeDefaults);
	}
	
	public ViewportMode GetMode()
	{
		return mode;
	}
	
	public void SetMode(ViewportMode value)
	{
		mode = value;
	}
	
	public PageMargins2 GetSettings()
	{
		return settings;
	}
	
	private void SetSettings(PageMargins2 value)
	{
		settings = value;
	}
	
	public LineSegment2 GetStart()
	{
		if (initializer != null)
		{
			initializer();
		}
		
		return start;
	}
	
	/// <summary>
	/// The initializer runs before the assignment so that defaults filled later cannot overwrite
	/// this value.
	/// </summary>
	public void SetStart(LineSegment2 value)
	{
		if (initializer != null)
		{
			initializer();
		}
		
		start = value;
	}
	
	public BooleanFlag GetOrientation()
	{
		if (initializer != null)
		{
			initializer();
		}
		
		return orientation;
	}
	
	public void SetOrientation(BooleanFlag value)
	{
		if (initializer != null)
		{
			initializer();
		}
		
		orientation = value;
	}
	
	public LineSegment2 GetEnd()
	{
		if (initializer != null)
		{
			initializer();
		}
		
		return end;
	}
	
	public void SetEnd(LineSegment2 value)
	{
		if (initializer != null)
		{
			initializer();
		}
		
		end = value;
	}
	
	public Quantity3 GetOffset()
	{
		if (initializer != null)
		{
			initializer();
		}
		
		return offset;
	}
	
	public void SetOffset(Quantity3 value)
	{
		if (initializer != null)
		{
			initializer();
		}
		
		offset = value;
	}
	
	public Quantity3 GetPadding()
	{
		if (initializer != null)
		{
			initializer();
		}
		
		return padding;
	}
	
	public void SetPadding(Quantity3 value)
	{
		if (initializer != null)
		{
			initializer();
		}
		
		padding = value;
	}
	
	public ViewportSource GetSource()
	{
		return source;
	}
	
	public void SetSource(ViewportSource value)
	{
		source = value;
	}
	
	public bool GetIsEnabled()
	{
		return isEnabled;
	}
	
	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}
	
	/// <summary>
	/// Filling defaults before MemberwiseClone leaves initializer null in the copy. Cloning earlier
	/// would copy a delegate bound to this instance, so the copy's first read would fill this
	/// object instead. The clone is shallow.
	/// </summary>
	public ValueContext CreateCopy()
	{
		if (initializer != null)
		{
			initializer();
		}
		
		return (ValueContext)MemberwiseClone();
	}
	
	private void InitializeDefaults()
	{
		start = new LineSegment2(1024, 768);
		offset = (Quantity3)96f;
		padding = (Quantity3)96f;
		// End is built from start's End and then Start, each converted to the Option15 unit, and
		// orientation compares the same two values.
		end = new LineSegment2((int)start.End().ConvertTo(TagKind.Option15), (int)start.Start().ConvertTo(TagKind.Option15));
		orientation = start.End() >= start.Start() ? BooleanFlag.True : BooleanFlag.False;
		initializer = null;
	}
}
