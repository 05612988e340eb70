/*
 * Holds the display settings of one node: back and border colours, shape, label text and size.
 * Reads are public but writes are internal, so only code in the same assembly can change a style.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class NodeStyle {
    
    /// <summary>
    /// Each backing field carries this attribute, which hides it from debugger variable windows, so
    /// values are inspected through the getters.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Color backColor;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private NodeShape shape;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Color borderColor;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string label;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Size size;

    public Color GetBackColor()
    {
        {
            return backColor;
        }
    }

    internal void SetBackColor(Color value)
    {
        backColor = value;
    }

    public NodeShape GetShape()
    {
        {
            return shape;
        }
    }

    internal void SetShape(NodeShape value)
    {
        shape = value;
    }

    public Color GetBorderColor()
    {
        {
            return borderColor;
        }
    }

    internal void SetBorderColor(Color value)
    {
        borderColor = value;
    }

    public string GetLabel()
    {
        {
            return label;
        }
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    public Size GetSize()
    {
        {
            return size;
        }
    }

    /// <summary>
    /// Size is a value type, so the stored size is a copy that the caller cannot change afterwards.
    /// </summary>
    internal void SetSize(Size value)
    {
        size = value;
    }
}
