/*
 * Holds a byte source, a value reader, two template renderers and a data source given at
 * construction, and hands them out through getters. GetMode returns 3 when the source is extended
 * and 1 otherwise.
 */
using Aspose.Cells.Rendering;

internal sealed class RangeContext
{
	private readonly ByteSource source;
	private readonly IValueReader reader;
	private readonly ITemplateRenderer standardRenderer;
	private readonly ITemplateRenderer focusedRenderer;
	private readonly DataSource dataSource;
	internal RangeContext(ByteSource sheet, IValueReader surface, ITemplateRenderer shapeStandard, ITemplateRenderer shapeFocused, DataSource ellment)
	{
		this.source = sheet;
		this.reader = surface;
		this.standardRenderer = shapeStandard;
		this.focusedRenderer = shapeFocused;
		this.dataSource = ellment;
	}

	public DataSource GetRegion()
	{
		return dataSource;
	}

	public int GetMode()
	{
		if (source.IsExtended())
		{
			return 3;
		}
		return 1;
	}

	public ConverterBuilder ToRecord()
	{
		// The builder takes the standard renderer, then the focused renderer, then a flag that is
		// true when there is no standard renderer.
		ConverterBuilder d = new ConverterBuilder();
		
		d.Append(standardRenderer);
		
		d.AppendFocused(focusedRenderer);

		
		d.Append(standardRenderer == null);

		return d;
	}

	public IValueReader GetOptions()
	{
		return reader;
	}

	public ITemplateRenderer GetStart()
	{
		return standardRenderer;
	}

	public ByteSource GetWorkbook()
	{
		return source;
	}

	public ITemplateRenderer GetEnd()
	{
		return focusedRenderer;
	}
}
