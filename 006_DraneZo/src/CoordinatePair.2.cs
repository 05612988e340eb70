/// <summary>
/// Stores an x and y offset. It parses them from a coordinate string and draws a point only once
/// both have been set. Both fields start at a large negative value, which marks them as not set.
/// </summary>
internal sealed class CoordinatePair : ValueBase3
{
    public CoordinatePair()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844202083);
    }

    public float GetOffsetX()
    {
        return this.offsetX;
    }

    public void SetOffsetX(float a)
    {
        this.offsetX = a;
    }

    public float GetOffsetY()
    {
        return this.offsetY;
    }

    public void SetOffsetY(float a)
    {
        this.offsetY = a;
    }

    /// <summary>
    /// The first two characters are skipped, and the rest is split by the tokenizer. A string of
    /// length 2 or less leaves both offsets unchanged. The return value is always 0.
    /// </summary>
    public override int ParseCoordinates(string a)
    {
        if (a.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(a.Substring(2), StringTable5.Lookup(-844202225));
            // float.Parse throws if a token is not a number in the bmmv format. If there is a
            // second token it is read as y, and any tokens after it are ignored.
            this.offsetX = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
            this.offsetY = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
        }
        return 0;
    }

    public override void Draw(RenderContext2 a)
    {
        // Nothing is drawn while either offset is still at or below the starting value.
        if (this.offsetX > -1.0737418E+09f)
        {
            if (this.offsetY > -1.0737418E+09f)
            {
                a.__nb905b5d755922750d24dffae().__nf47a48fffbee246af44fa5bc(this.offsetX, this.offsetY, true, true);
            }
        }
    }

    public override string ToString()
    {
        // Writes the type name, then the x and y values joined by a comma, then a semicolon.
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable5.Lookup(-844202083));
        stringBuilder.Append(base.__n7504658cfab83d4f65d4ef0a(this.offsetX, null));
        stringBuilder.Append(',');
        stringBuilder.Append(base.__n7504658cfab83d4f65d4ef0a(this.offsetY, null));
        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }

    private float offsetX = -1.0737418E+09f;

    private float offsetY = -1.0737418E+09f;
}
