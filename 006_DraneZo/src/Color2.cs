/*
 * Holds one colour as three 8-bit red, green and blue values. The values come either from a
 * palette index between 1 and 16 or from three explicit components, and the setters can change
 * them afterwards. GetDescription formats the current components with a decoded format string.
 * BuildEntries wraps that description in a single entry, and BuildLinkEntries contributes nothing.
 */
using System.Text;

/// <summary>
/// カラーモデルがDeviceRGB/8ビットで定義された型を表すクラス
/// </summary>
sealed class Color2 : IResources, IIdentified2
{
    /// <summary>
    /// The three fields start at zero. An index outside 1–16 matches no case, so it leaves black
    /// (0,0,0), the same colour that index 1 sets.
    /// </summary>
    private byte red;
    private byte green;
    private byte blue;
    internal Color2(byte color)
    {
        // Each palette index maps to one fixed triple. For example, 9 gives (0,0,128), 15 gives
        // (128,128,128) and 16 gives (192,192,192).
        switch (color)
        {
            case (byte)1:
                Setcolor(0, 0, 0);
                break;
            case (byte)2:
                Setcolor(0, 0, 255);
                break;
            case (byte)3:
                Setcolor(0, 255, 255);
                break;
            case (byte)4:
                Setcolor(0, 255, 0);
                break;
            case (byte)5:
                Setcolor(255, 0, 255);
                break;
            case (byte)6:

                Setcolor(255, 0, 0);
                break;
            case (byte)7:

                Setcolor(255, 255, 0);
                break;
            case (byte)8:

                Setcolor(255, 255, 255);
                break;
            case (byte)9:

                Setcolor(0, 0, 128);
                break;
            case (byte)10:

                Setcolor(0, 128, 128);
                break;
            case (byte)11:

                Setcolor(0, 128, 0);
                break;
            case (byte)12:

                Setcolor(128, 0, 128);
                break;
            case (byte)13:

                Setcolor(128, 0, 0);
                break;
            case (byte)14:

                Setcolor(128, 128, 0);
                break;
            case (byte)15:

                Setcolor(128, 128, 128);
                break;
            case (byte)16:

                Setcolor(192, 192, 192);
                break;
        }
    }


    internal Color2(byte red, byte green, byte blue)
    {
        Setcolor(red, green, blue);
    }

    ///<summary>
    /// Color
    ///</summary>
    private void Setcolor(byte red, byte green, byte blue)
    {
        this.red = red;
        this.green = green;
        this.blue = blue;
    }

    /// <summary>
    /// R
    /// </summary>
    public byte GetRed()
    {
        return red;
    }

    public void SetRed(byte newValue) => red = newValue;

    /// <summary>
    /// G
    /// </summary>
    public byte GetGreen()
    {
        return green;
    }

    public void SetGreen(byte newValue) => green = newValue;

    /// <summary>
    /// B
    /// </summary>
    public byte GetBlue()
    {
        return blue;
    }

    public void SetBlue(byte newValue) => blue = newValue;

    public string GetDescription()
    {
        // Red, green and blue are passed as format arguments 0, 1 and 2 in that order. They are
        // read on each call, so the text reflects any later SetRed, SetGreen or SetBlue.
        string ptype = StringDecoder2.GetString(1580718446);
        object p0 = GetRed();
        object p1 = GetGreen();
        object p2 = GetBlue();
        return string.Format(ptype, p0, p1, p2);
    }

    public ItemDescriptor2[] BuildEntries()
    {
        // The single entry's value is rebuilt from GetDescription on every call rather than
        // stored.
        return new[]{
     new ItemDescriptor2(StringDecoder2.GetString(1580719538), GetDescription())
   };
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        // A new empty array is returned on every call, never null.
        return new ItemDescriptor4[0];
    }
}
