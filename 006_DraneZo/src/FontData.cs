/*
 * Holds a font's names, weight, encoding, charset, width, ascent and descent arrays and a
 * transform matrix as plain get/set pairs with no checks.
 */
using System.Drawing.Drawing2D;

internal sealed class FontData
{
	private string fontName;
	private string familyName;
	private string styleName;
	private int weight;
	private string encoding;
	private string charset;
	/// <summary>
	/// Arrays are kept by reference, so changes a caller makes after SetWidths, or through
	/// GetWidths, are seen by every holder; ascents and descents behave the same way.
	/// </summary>
	private int[] widths;
	private float[] ascents;
	private float[] descents;
	/// <summary>
	/// Matrix is IDisposable, but nothing here disposes it, so its lifetime stays with the code
	/// that set it.
	/// </summary>
	private Matrix matrix;

	public string GetFontName()
	{
		return (fontName);
	}

	public void SetFontName(string value)
	{
		fontName = value;
	}

	public string GetFamilyName()
	{
		return (familyName);
	}

	public void SetFamilyName(string value)
	{
		familyName = value;
	}

	public string GetStyleName()
	{
		return (styleName);
	}

	public void SetStyleName(string value)
	{
		styleName = value;
	}

	public int GetWeight()
	{
		return (weight);
	}

	public void SetWeight(int value)
	{
		weight = value;
	}

	public string GetEncoding()
	{
		return (encoding);
	}

	public void SetEncoding(string value)
	{
		encoding = value;
	}

	public string GetCharset()
	{
		return (charset);
	}

	public void SetCharset(string value)
	{
		charset = value;
	}

	public int[] GetWidths()
	{
		return (widths);
	}

	public void SetWidths(int[] value)
	{
		widths = value;
	}

	public float[] GetAscents()
	{
		return (ascents);
	}

	public void SetAscents(float[] value)
	{
		ascents = value;
	}

	public float[] GetDescents()
	{
		return (descents);
	}

	public void SetDescents(float[] value)
	{
		descents = value;
	}

	internal Matrix GetMatrix()
	{
		return (matrix);
	}

	internal void SetMatrix(Matrix value)
	{
		matrix = value;
	}
}
