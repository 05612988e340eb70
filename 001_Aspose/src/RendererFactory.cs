/*
 * Static factories that build text-box and layout objects for a worksheet cell model and call
 * Initialize on each one before returning it.
 */
using Aspose.Cells.Rendering;

internal sealed class RendererFactory
{
	public RendererFactory()
	{
	}

	internal static BottomAlignedTextBox CreateRenderer(WorksheetCellModel parent, float paperWidth, float paperHeight)
	{
		BottomAlignedTextBox textBox = new BottomAlignedTextBox(parent, paperWidth, paperHeight);
		// Initialize runs here, so callers never receive a box that has not been initialized.
		textBox.Initialize();
		return textBox;
	}

	internal static FontScale CreateRenderer(WorksheetCellModel parent, float paperWidth, float paperHeight, float topMargin, double[] translateData, ShapeVisitor scale, bool overflow)
	{
		// Same as the eight-argument overload, with no image options.
		return CreateRenderer(parent, paperWidth, paperHeight, topMargin, translateData, scale, overflow, null);
	}

	internal static FontScale CreateRenderer(WorksheetCellModel parent, float paperWidth, float paperHeight, float topMargin, double[] translateData, ShapeVisitor scale, bool overflow, ImageOrPrintOptions imgOptions)
	{
		FontScale layout;
		// When overflow is true the layout is a MathLineLayout; when false it is a FlowLayoutBase.
		if (overflow)
		{
			layout = new MathLineLayout(parent, paperWidth, paperHeight, topMargin, translateData);
		}
		else
		{
			layout = new FlowLayoutBase(parent, paperWidth, paperHeight, topMargin, translateData);
		}
		// Visitor and image options are assigned ahead of Initialize, so they are already in place
		// when it runs.
		layout.Visitor = scale;
		layout.ImageOptions = imgOptions;
		layout.Initialize();
		return layout;
	}

	internal static JustifiedLayout CreateRenderer(WorksheetCellModel parent, float paperWidth, float paperHeight, float minY, double[] translateData)
	{
		JustifiedLayout layout = new JustifiedLayout(parent, paperWidth, paperHeight, minY, translateData);
		layout.Initialize();
		return layout;
	}
}
