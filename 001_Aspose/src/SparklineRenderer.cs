/*
 * Renders one sparkline of a group at a given row and column. The constructors differ only in
 * which of path, stream and options they fill, and the others keep their defaults. Reset hands the
 * group, the sparkline's ccpb result, the cell position and the current render context to a
 * SparklineRenderer2.
 */
using System;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;

internal sealed class SparklineRenderer : IStateFlags
{
	private string path = string.Empty;

	private ImageOrPrintOptions options;

	private SparklineGroup group;

	private Sparkline sparkline;

	private int row;

	private int column;

	private Stream stream;

	private RenderContext renderContext;

	private bool enabled;

	private bool locked;

	/// <summary>
	/// Options, group, sparkline, row and column are set here, while stream stays null.
	/// </summary>
	internal SparklineRenderer(string c, ImageOrPrintOptions e, SparklineGroup g, Sparkline i, int o, int v)
	{
		path = c;
		options = e;
		group = g;
		sparkline = i;
		row = o;
		column = v;
	}

	internal SparklineRenderer(ImageOrPrintOptions c, SparklineGroup e, Sparkline g, int i, int o)
	{
		options = c;
		group = e;
		sparkline = g;
		row = i;
		column = o;
	}

	/// <summary>
	/// Options and stream stay null with this overload.
	/// </summary>
	internal SparklineRenderer(string c, SparklineGroup e, Sparkline g, int i, int o)
	{
		path = c;
		group = e;
		sparkline = g;
		row = i;
		column = o;
	}

	internal SparklineRenderer(Stream c, ImageOrPrintOptions e, SparklineGroup g, Sparkline i, int o, int v)
	{
		stream = c;
		options = e;
		group = g;
		sparkline = i;
		row = o;
		column = v;
	}

	public RenderContext Mode()
	{
		return renderContext;
	}

	/// <summary>
	/// Set this before calling Reset, or a null context is passed on.
	/// </summary>
	public void SetMode(RenderContext c)
	{
		renderContext = c;
	}

	/// <summary>
	/// Line, Column and Stacked all build a SparklineRenderer2 with the same arguments. Any other
	/// type renders nothing.
	/// </summary>
	public void Reset()
	{
		if (group.Type == SparklineType.Line)
		{
			SparklineRenderer2 lineRenderer = new SparklineRenderer2(group, sparkline.ccpb(), row, column, Mode());
			lineRenderer.RenderSparkline();
		}
		else if (group.Type == SparklineType.Column)
		{
			SparklineRenderer2 columnRenderer = new SparklineRenderer2(group, sparkline.ccpb(), row, column, Mode());
			columnRenderer.RenderSparkline();
		}
		else if (group.Type == SparklineType.Stacked)
		{
			SparklineRenderer2 stackedRenderer = new SparklineRenderer2(group, sparkline.ccpb(), row, column, Mode());
			stackedRenderer.RenderSparkline();
		}
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void Enable(bool c)
	{
		enabled = c;
	}

	public bool IsLocked()
	{
		return locked;
	}

	public void Lock(bool c)
	{
		locked = c;
	}

	/// <summary>
	/// Priority and IsHidden return fixed values, whatever the state of the renderer.
	/// </summary>
	public int Priority()
	{
		return 0;
	}

	public bool IsHidden()
	{
		return false;
	}
}
