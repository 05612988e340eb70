/*
 * Item that stores a colour, black until set, and a reader source target, each through a plain
 * getter and setter pair.
 */
using System.Drawing;

internal class ColoredItem : ItemBase
{
    private ITextReaderSource target;

    private Color color = Color.Black;

    public ColoredItem() { }

    public Color GetColor()
    {
        return color;
    }

    public void SetColor(Color value)
    {
        color = value;
    }

    internal ITextReaderSource GetTarget()
    {
        return target;
    }

    internal void SetTarget(ITextReaderSource value)
    {
        target = value;
    }
}
