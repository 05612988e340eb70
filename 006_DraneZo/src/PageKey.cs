/*
 * Serializable holder for two integers and an optional string, with plain getters and setters.
 * Constructor arguments height and width are stored as row and column, so GetRow returns height
 * and GetColumn returns width; the name stays null unless set.
 */
using System;

[Serializable]
internal sealed class PageKey
{
    private int _height;
    private int _width;
    private string _name;

    public PageKey(int height, int width)
    {
        this.SetRow(height);
        this.SetColumn(width);
    }

    public PageKey(int height, int width, string name) : this(height, width)
    {
        this.SetText(name);
    }

    public int GetRow()
    {
        return _height;
    }

    public void SetRow(int height)
    {
        _height = height;
    }

    public int GetColumn()
    {
        return _width;
    }

    public void SetColumn(int width)
    {
        _width = width;
    }

    public string GetText()
    {
        return _name;
    }

    public void SetText(string name)
    {
        _name = name;
    }
}
