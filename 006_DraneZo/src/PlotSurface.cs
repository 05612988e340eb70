/*
 * Holds a drawing surface's header options, footer page settings, background color and size, with
 * width and height starting at 300. The constructor fills header and footer with new objects and
 * sets a transparent background. SetWidth and SetHeight reject null through ArgumentGuard.
 */
#pragma warning disable
#pragma warning restore CS1591

using System.Drawing;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
internal class PlotSurface
{
	private ComOptions header;
	
	private PageSettings3 footer;
	
	private Color backgroundColor;
	
	private Quantity3 width = (Quantity3)300f;
	
	private Quantity3 height = (Quantity3)300f;
	
	public PlotSurface()
	{
		SetFooter(new PageSettings3());
		SetHeader(new ComOptions());
		SetBackgroundColor(Color.Transparent);
	}
	
	public ComOptions GetHeader()
	{
		return header;
	}
	
	private void SetHeader(ComOptions primitiveData)
	{
		header = primitiveData;
	}
	
	public PageSettings3 GetFooter()
	{
		return footer;
	}
	
	private void SetFooter(PageSettings3 isPrimitiveData)
	{
		footer = isPrimitiveData;
	}
	
	public virtual Quantity3 GetWidth()
	{
		return width;
	}
	
	public virtual void SetWidth(Quantity3 value)
	{
		ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
		width = value;
	}
	
	public Color GetBackgroundColor()
	{
		return backgroundColor;
	}
	
	public void SetBackgroundColor(Color value)
	{
		backgroundColor = value;
	}
	
	public virtual Quantity3 GetHeight()
	{
		return height;
	}
	
	public virtual void SetHeight(Quantity3 value)
	{
		ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
		height = value;
	}
	
	/// <summary>
	/// MemberwiseClone copies field references, so footer and header are replaced with the results
	/// of Clone and Duplicate, and width and height with new quantities converted to the Option24
	/// unit. The Color is a struct and is copied by value. The nested Duplicate helper is the way
	/// to reach this private method.
	/// </summary>
	private PlotSurface CreateDuplicate()
	{
		PlotSurface copy = (PlotSurface)MemberwiseClone();
		
		copy.SetFooter(GetFooter().Clone());
		copy.SetWidth(new Quantity3(width.ConvertTo(TagKind.Option24), TagKind.Option24));
		copy.SetHeight(new Quantity3(height.ConvertTo(TagKind.Option24), TagKind.Option24));
		copy.SetHeader(GetHeader().Duplicate());
		
		return copy;
	}
	
	internal static class PlotSurfaceExtensions
	{
		public static PlotSurface Duplicate(PlotSurface @this)
		{
			return @this.CreateDuplicate();
		}
	}
}
