using System.Drawing;

internal sealed class UnitConverter5
{
    internal sealed class StyleHolder
    {
        internal SizedItem Item;
    }

    internal sealed class Margin2
    {
        internal float Top;
        internal float Right;
        internal float Bottom;
        internal float Left;
        internal bool FirstFlag;
        internal bool SecondFlag;
        internal bool IsVisible;
        internal float[] Values;

        public Margin2(float top, float right, float bottom, float left)
        {
            Top = top;
            Right = right;
            Bottom = bottom;
            Left = left;
        }
    }

    private static float CentimetersToPixels(float num)
    {
        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(10, 10))
        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap)) {
            return num * graphics.DpiY / 2.54f;
        }
    }

    internal static float ResolveSizeKeyword(string word, float parentFontSize)
    {
        if (word == null) {
            return 0f;
        }
        switch (word.Length) {
        case 5:
            if (word == StringDecoder2.GetString(1580657363))
                return parentFontSize * 0.05f;
            break;
        case 6:
            if (word == StringDecoder2.GetString(1580671978))
                return 0f;
            break;
        case 8:
            if (word == StringDecoder2.GetString(1580660051))
                return parentFontSize * 0.2f;
            if (word == StringDecoder2.GetString(1580657383))
                return parentFontSize * 0.05f * -1f;
            break;
        case 9:
            if (word == StringDecoder2.GetString(1580657320))
                return parentFontSize * 0.2f * -1f;
            break;
        case 13:
            if (word == StringDecoder2.GetString(1580660039))
                return parentFontSize * 0.1f;
            break;
        case 14:
            if (word == StringDecoder2.GetString(1580660064))
                return parentFontSize * 0.3f;
            if (word == StringDecoder2.GetString(1580657336))
                return parentFontSize * 0.1f * -1f;
            if (word == StringDecoder2.GetString(1580659983))
                return parentFontSize * 0.4f;
            break;
        case 15:
            if (word == StringDecoder2.GetString(1580657282))
                return parentFontSize * 0.3f * -1f;
            if (word == StringDecoder2.GetString(1580657396))
                return parentFontSize * 0.3f * -1f;
            break;
        }
        return 0f;
    }

    internal sealed class Padding2
    {
        internal float Top;
        internal float Right;
        internal float Bottom;
        internal float Left;

        public Padding2(float top, float right, float bottom, float left)
        {
            Top = top;
            Right = right;
            Bottom = bottom;
            Left = left;
        }
    }
}
