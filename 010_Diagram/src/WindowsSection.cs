/*
 * Fills the diagram's window collection from a record node. Client width and height come from
 * 16-bit values at bytes 8 and 10 of the node's data. Each child node with non-empty data then
 * becomes a Window, loaded by WindowSettingsLoader and added.
 */
using Aspose.Diagram;

internal sealed class WindowsSection : ExecutableStep
{
	private Aspose.Diagram.Diagram diagram;

	private WindowCollection windows;

	public WindowsSection(Aspose.Diagram.Diagram diagram, RecordNode node) : base(diagram.Windows.GetParentContext(), node)
	{
		this.diagram = diagram;
		this.windows = diagram.Windows;
	}

	protected override void Execute2()
	{
		this.ReadClientSize();
		this.ReadWindows();
	}

	private void ReadClientSize()
	{
		byte[] array = this.GetContext().GetReader().GetBytes();
		int offset = 8;
		this.windows.ClientWidth = BinaryConverter.ReadInt16(array, offset);
		offset += 2;
		this.windows.ClientHeight = BinaryConverter.ReadInt16(array, offset);
	}

	private void ReadWindows()
	{
		for (int num = 0; num < this.GetContext().GetChildren().Count; num++)
		{
			Window window = new Window(this.windows.GetParentContext());
			// The ID is the child's index, so skipped empty children leave gaps, e.g. IDs 0 and 2.
			window.ID = num;
			RecordNode child = this.GetContext().GetChildren()[num];
			if (child.GetReader().GetBytes().Length != 0)
			{
				new WindowSettingsLoader(this.diagram, window, child).Execute();
				this.windows.Add(window);
			}
		}
	}
}
