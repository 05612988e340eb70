/*
 * Fills an Aspose.Diagram Window from a binary window record by reading fields at fixed byte
 * offsets, and runs as an ExecutableStep on the window's record node. Execute2 reads the header
 * first, then the display flags, then the glue and snap settings. The Page lookup is the only read
 * that reaches into the Diagram.
 */
using Aspose.Diagram;

internal sealed class WindowRecordReader : ExecutableStep
{
    private Window window;
    private byte[] data;
    private Diagram diagram;

    public WindowRecordReader(Diagram diagram, Window window, byte[] data) : base(window.GetRecordNode(), null)
    {
        this.diagram = diagram;
        this.window = window;
        this.data = data;
    }

    protected override void Execute2()
    {
        ReadWindowHeader();
        ReadShowRulers();
        ReadShowGrid();
        ReadShowPageBreaks();
        ReadShowGuides();
        ReadShowConnectionPoints();
        ReadGlueSettings();
        ReadSnapSettings();
    }

    protected void ReadWindowHeader()
    {
        // WindowType is read first because WindowState, Document, ContainerType, ParentWindow and
        // Page all branch on it.
        window.WindowType = (WindowTypeValue)BinaryConverter.ReadInt16(data, 0);
        window.WindowState = (WindowStateValue)((window.WindowType == WindowTypeValue.Drawing) ? 0x40000000 : 0x04000401);
        // Document is read only for stencils, and only when data extends past offset 122.
        if ((window.WindowType == WindowTypeValue.Stencil) && (data.Length > 122))
        {
            window.Document = BinaryConverter.ReadNullTerminatedString(data, 122);
        }
        window.WindowLeft = BinaryConverter.ReadInt16(data, 8);
        window.WindowTop = BinaryConverter.ReadInt16(data, 10);
        ReadWindowWidth();
        window.WindowHeight = BinaryConverter.ReadInt16(data, 14);
        window.ContainerType = (ContainerTypeValue)((window.WindowType == WindowTypeValue.Drawing || window.WindowType == WindowTypeValue.Sheet) ? 1 : int.MinValue);
        // For non-stencils ParentWindow keeps its current value; for stencils byte 104 is read
        // without a length check.
        window.ParentWindow = (window.WindowType == WindowTypeValue.Stencil) ? data[104] : window.ParentWindow;
        if (window.WindowType == WindowTypeValue.Drawing && window.ContainerType == ContainerTypeValue.Page)
        {
            // The page index is the 16-bit value at offset 6.
            window.Page = diagram.Pages.GetPage(BinaryConverter.ReadInt16(data, 6));
        }
        window.ViewScale = BinaryConverter.ReadDoubleValue(data, 22);
        window.ViewCenterX = BinaryConverter.ReadDoubleValue(data, 30);
        window.ViewCenterY = BinaryConverter.ReadDoubleValue(data, 38);
    }

    private void ReadShowRulers()
    {
        // A zero byte maps to 1 and any other value to 2; the other display flags use the same
        // mapping.
        window.ShowRulers = (BOOL)((data[46] == 0) ? 1 : 2);
    }

    private void ReadShowGrid()
    {
        window.ShowGrid = (BOOL)((data[66] == 0) ? 1 : 2);
    }

    private void ReadShowPageBreaks()
    {
        window.ShowPageBreaks = (BOOL)((data[68] == 0) ? 1 : 2);
    }

    private void ReadShowGuides()
    {
        window.ShowGuides = (BOOL)((data[70] == 0) ? 1 : 2);
    }

    private void ReadShowConnectionPoints()
    {
        window.ShowConnectionPoints = (BOOL)((data[72] == 0) ? 1 : 2);
    }

    private void ReadGlueSettings()
    {
        window.GlueSettings = (GlueSettingsValue)BinaryConverter.ReadInt16(data, 76);
    }

    private void ReadSnapSettings()
    {
        // Clears bit 0x40 of the stored 16-bit value before the cast.
        window.SnapSettings = (SnapSettingsValue)(BinaryConverter.ReadInt16(data, 74) & 0xffffffbfL);
    }

    private void ReadWindowWidth()
    {
        // If byte 13 has its top bit set, the width is byte 12 alone, so 0x20 followed by 0x80
        // gives 32; otherwise it is the 16-bit value at offset 12.
        if ((data[13] & 0x80) > 0)
        {
            window.WindowWidth = data[12] & 0xff;
        }
        else
        {
            window.WindowWidth = BinaryConverter.ReadInt16(data, 12);
        }
    }
}
