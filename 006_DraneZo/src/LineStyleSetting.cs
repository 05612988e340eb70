/*
 * Holds a mode and an orientation flag parsed from a setting string, prints them back in the same
 * layout, and applies them to a render context's path cursor. ParseSetting skips the first two
 * characters, keeps modes 0 to 3 and turns any other number into 0, and maps a second token of 1
 * to Inside and anything else to Contour. bmmr is set only when the input is longer than two
 * characters, and ToString writes the values only when it is set.
 */
using System.Text;


internal sealed class LineStyleSetting : ValueBase3
{
    /// <summary>
    /// Holds 0 to 3 after parsing, though SetMode accepts any value.
    /// </summary>
    private int radiiCount = 0;

    private xfe orientation;

    public LineStyleSetting()
    {
        this.InitVars();
    }
        
    private void InitVars()
    {
        radiiCount = 0;
        orientation = xfe.Contour;
    }

    public override string GetElementName()
    {
        return StringTable5.Lookup(-844203925);
    }

    public int GetMode()
    {
        return radiiCount;
    }

    public void SetMode(int value)
    {
        radiiCount = value;
    }

    public xfe GetFlag()
    {
        return orientation;
    }

    public void SetFlag(xfe value)
    {
        orientation = value;
    }

    public override int ParseSetting(string applyData)
    {
        // Input of two characters or fewer leaves the fields and bmmr untouched and still returns
        // 0.
        if (applyData.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(applyData.Substring(2), StringTable5.Lookup(-844202225));
            // int.Parse throws FormatException when the first token is not a number.
            int data = int.Parse(tokenizer.gwti());
            switch (data)
            {
                case 0:
                    this.radiiCount = 0;
                    break;
                case 1:
                    this.radiiCount = 1;
                    break;
                case 2:
                    this.radiiCount = 2;
                    break;
                case 3:
                    this.radiiCount = 3;
                    break;
                default:
                    this.radiiCount = 0;
                    break;
            }
            // Without a second token the orientation keeps its previous value.
            if (tokenizer.gwth())
            {
                data = int.Parse(tokenizer.gwti());
                switch (data)
                {
                    case 1:
                        this.orientation = xfe.Inside; 
                        break;
                    default:
                        this.orientation = xfe.Contour;
                        break;
                }
            }
            this.bmmr = true;
        }
        return 0;
    }

    public override void WriteTo(RenderContext2 context)
    {
        // The mode goes to the cursor first, then the flag.
        PathCursor cursor = context.__nb905b5d755922750d24dffae().__n2f9fcf379c1e00d1993e0934();
        cursor.__n7befce60e1a8957fb1501996(this.radiiCount);
        context.__nb905b5d755922750d24dffae().__n2f9fcf379c1e00d1993e0934().__nb05bf8ad79b589c68073b1c5(this.orientation);
    }

    public override string ToString()
    {
        // Example: mode 2 with bmmr set gives the element name, "2,", the flag's integer value and
        // ';'; without bmmr only the name and ';' are written.
        StringBuilder sb = new StringBuilder(StringTable5.Lookup(-844203925));
        if (this.bmmr)
        {
            sb.Append(this.radiiCount);
            sb.Append(',');
            sb.Append((int)this.orientation);
        }
        sb.Append(';');

        return sb.ToString();
    }
}
