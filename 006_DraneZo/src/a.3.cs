/*
 * BaseUrlHandler resolves a raw value: one looked-up keyword is swapped for a style value read
 * from the owner's parent, and any other text passes through unchanged. IntRect is a mutable
 * integer rectangle with field-by-field equality, a matching hash and a readable string form.
 */
using System;

internal sealed class BaseUrlHandler : ResourceBase
{
    public BaseUrlHandler(string value, ActionBase3 owner)
    {
        RawValue = value;
        Owner = owner;
    }

    public override void OnInitialize(ActionBase3 action)
    {
    }

    public override void OnResolve()
    {
        // Only an exact, case-sensitive match on the looked-up keyword triggers the lookup on
        // Owner.Parent. Any other raw value becomes the resolved value as is.
        if (RawValue.Equals(StringTable5.Lookup(-844740205)))
        {
            ResolvedValue = DocumentLoader2.GetStyleValue(Owner.Parent, StringTable5.Lookup(-844699837));
            return;
        }

        ResolvedValue = RawValue;
    }
}

internal sealed class IntRect
{
    public int X;
    public int Y;
    public int Width;
    public int Height;

    public IntRect(int x, int y, int width, int height)
    {
        X = x;
        Y = y;
        Width = width;
        Height = height;
    }

    public void Set(int x, int y, int width, int height)
    {
        X = x;
        Y = y;
        Width = width;
        Height = height;
    }

    public override bool Equals(object obj)
    {
        if (obj is IntRect other)
            return X == other.X && Y == other.Y && Width == other.Width && Height == other.Height;

        return false;
    }

    /// <summary>
    /// Applies the Cantor pairing step three times: to (Y, Width), to (Height, X), then to the two
    /// results. For X=1, Y=2, Width=3, Height=4 the results are 17 and 16, then 33*34/2+16 = 577.
    /// The hash reads the same four fields as Equals, so equal rectangles always hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        int first = Y + Width;
        int second = Height + X;
        int pairFirst = first * (first + 1) / 2 + Y;
        int pairSecond = second * (second + 1) / 2 + X;
        int sum = pairFirst + pairSecond;
        return sum * (sum + 1) / 2 + pairSecond;
    }

    public override string ToString()
    {
        // Places the type name first, then each field between looked-up separator strings.
        return string.Concat(new[]
        {
            GetType().Name,
            StringTable5.Lookup(-844222618),
            X.ToString(),
            StringTable5.Lookup(-844222614),
            Y.ToString(),
            StringTable5.Lookup(-844222595),
            Width.ToString(),
            StringTable5.Lookup(-844222706),
            Height.ToString(),
            StringTable5.Lookup(-844753667)
        });
    }
}
