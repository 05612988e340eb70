/// <summary>
/// Holds a shared on/off flag, a bool-to-text resolver and a mutable rectangle. SettingsHelper
/// keeps the flag in one static field that Enable writes and IsEnabled reads, with no locking.
/// ResolveMessage picks one of two table strings by the bool and ignores its context. Bounds
/// compares and hashes on all four fields, so calling Set on a stored instance changes its hash.
/// </summary>
internal sealed class SettingsHelper
{
    private static bool enabled;

    public static string GetAppName()
    {
        return CultureSettings.qlf.eewn();
    }

    internal static void Enable()
    {
        Enable(true);
    }

    internal static void Enable(bool value)
    {
        enabled = value;
    }

    internal static bool IsEnabled()
    {
        return enabled;
    }
}

internal sealed class ResponseTextResolver : ari<bool>
{
    public override string ResolveMessage(bool value, aahw context)
    {
        bool flag = value;
        if (!flag)
        {
            return StringTable.bbaj(1815056190);
        }
        return StringTable.bbaj(1815036443);
    }
}

internal sealed class Bounds
{
    public int Left;

    public int Top;

    public int Width;

    public int Height;

    public Bounds(int left, int top, int width, int height)
    {
        Left = left;
        Top = top;
        Width = width;
        Height = height;
    }

    public void Set(int left, int top, int width, int height)
    {
        Left = left;
        Top = top;
        Width = width;
        Height = height;
    }

    public override bool Equals(object obj)
    {
        if (obj is Bounds)
        {
            Bounds other = (Bounds)obj;
            // A null argument fails the type test, so Equals returns false for it.
            return Left == other.Left && (Top == other.Top && Width == other.Width) && Height == other.Height;
        }
        return false;
    }

    public override int GetHashCode()
    {
        // Nested pairing of fields, e.g. Top=1, Width=2 gives num=3, then 3*4/2+1=7; large values
        // wrap in unchecked int arithmetic.
        int num = Top + Width;
        num = num * (num + 1) / 2 + Top;
        int num2 = Height + Left;
        num2 = num2 * (num2 + 1) / 2 + Left;
        int num3 = num + num2;
        return num3 * (num3 + 1) / 2 + num2;
    }

    public override string ToString()
    {
        int num = 0;
        string[] array = new string[10];
        // Table strings sit between the values in the order Left, Top, Width, Height.
        array[num] = GetType().Name;
        array[1] = StringTable.bbaj(1814553614);
        array[2] = Left.ToString();
        array[3] = StringTable.bbaj(1814553618);
        array[4] = Top.ToString();
        array[5] = StringTable.bbaj(1814553831);
        array[6] = Width.ToString();
        array[7] = StringTable.bbaj(1814553846);
        array[8] = Height.ToString();
        array[9] = StringTable.bbaj(1815080959);
        return string.Concat(array);
    }
}
