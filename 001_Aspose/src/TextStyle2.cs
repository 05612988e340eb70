/// <summary>
/// Text style for a chart element that starts black and builds its GDI+ font lazily from the host
/// ytb. The first read of Font converts ytb's font and also overwrites Color with ytb's text color.
/// Reading Font therefore changes what Color returns afterwards.
/// </summary>
internal sealed class TextStyle2 : ChartAxisCollection
{
    internal TextStyle2(ChartElement element) : base(element)
    {
        fontColor = System.Drawing.Color.Black;
        formatHolder = new ElementRenderer(element);
        layoutHolder = new ItemCollection3(element);
    }

    internal ChartContext2 GetHost()
    {
        return (ChartContext2)(object)ytb;
    }

    internal override System.Drawing.Font Font
    {
        // Setting Font to null makes the next read rebuild the font and copy the color again.
        get
        {
            if (cachedFont == null)
            {
                cachedFont = DrawingUtils.GetFontLabels(ytb.GetFont());
                Color = ytb.GetTextColor();
            }
            return cachedFont;
        }
        set
        {
            cachedFont = value;
        }
    }

    internal override System.Drawing.Color Color
    {
        get
        {
            return fontColor;
        }
        set
        {
            fontColor = value;
        }
    }

    internal ElementRenderer GetFormat()
    {
        return (ElementRenderer)(object)formatHolder;
    }

    internal ItemCollection3 GetLayout()
    {
        return (ItemCollection3)(object)layoutHolder;
    }
}
