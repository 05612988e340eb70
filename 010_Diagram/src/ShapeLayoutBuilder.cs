using Aspose.Diagram;
using Aspose.Diagram.AutoLayout;

/// <summary>
/// Collects the shapes of a page for auto-layout in a given direction.
/// </summary>
internal sealed partial class ShapeLayoutBuilder
{
	private ShapeCollection shapes;
	private ConvertTarget target;
	private double pageHeight;
	private double originShift;
	private bool flag;
	
	/// <summary>
	/// The direction is applied before shapes are copied from the page sheet, and the flag starts
	/// cleared.
	/// </summary>
	public ShapeLayoutBuilder(LayoutDirection direction, Page page) 
	{
		SetLayoutDirection(direction);
		this.shapes = new ShapeCollection(page.PageSheet.GetShapes());
		this.flag = false;
	}
}
