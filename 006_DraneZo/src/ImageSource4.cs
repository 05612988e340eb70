/*
 * Holds display settings for an image source: fill and border colors, a font held as an
 * IntPairHolder, a label and a size. Getters are public while setters are internal, so only code
 * in the same assembly can change these values.
 */
using System.Diagnostics;
using System.Drawing;

internal partial class ImageSource4
{
	public Color GetFillColor()
	{
		ImageSource4 source = this;
		return source.fillColor;
	}

	internal void SetFillColor(Color value)
	{
		this.fillColor = value;
	}

	public IntPairHolder GetFont()
	{
		ImageSource4 source = this;
		return source.font;
	}

	internal void SetFont(IntPairHolder value)
	{
		this.font = value;
	}

	public Color GetBorderColor()
	{
		ImageSource4 source = this;
		return source.borderColor;
	}

	internal void SetBorderColor(Color value)
	{
		this.borderColor = value;
	}

	public string GetLabel()
	{
		ImageSource4 source = this;
		return source.label;
	}

	internal void SetLabel(string value)
	{
		this.label = value;
	}

	public Size GetSize()
	{
		ImageSource4 source = this;
		return source.size;
	}

	internal void SetSize(Size value)
	{
		this.size = value;
	}

	/// <summary>
	/// The backing fields are hidden from debugger variable windows. Until they are set, the colors
	/// are Color.Empty, size is Size.Empty, and font and label are null.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color fillColor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private IntPairHolder font;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color borderColor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string label;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Size size;
}
