/*
 * Holds text fragments grouped in lines, with their points, plus an index, a rotation, a font
 * style and a title. The constructor passes fragments and points to the base class and then sets
 * them again through setters, before setting defaults.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

internal sealed class TextPath : TextPathBase, IScaleSettings
{
	private int _index;
	private double _rotation;
	private FontStyles _fontStyle;
	private String _title;

    public TextPath(List<List<TextFragment>> fragments, Point[] points, String newline) : base(fragments, points)
    {
        SetPoints(points);
        SetFragmentLines(fragments);
		SetIndex(0);
		// The default rotation is -1 rather than 0.
		SetRotation(-1d);
		SetFontStyle(FontStyles.Regular);
		// The newline argument is stored as the title and is not changed.
		SetTitle(newline);
	}

    public int GetIndex()
    {
        return _index;
    }

	public void SetIndex(int value)
	{
		_index = value;
	}

    public double GetRotation()
    {
        return _rotation;
    }

	public void SetRotation(double value_0)
	{
		_rotation = value_0;
	}

	public FontStyles GetFontStyle()
	{
		return _fontStyle;
	}

	public void SetFontStyle(FontStyles value_0)
	{
		_fontStyle = value_0;
	}

	public String GetTitle()
	{
		return _title;
	}

	public void SetTitle(String value_0)
	{
		_title = value_0;
	}
}
