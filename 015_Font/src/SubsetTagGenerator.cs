/*
 * Builds a tag of six random capital letters followed by '+' and can prepend it to a name, drawing
 * from one static Random shared by every call.
 */
using System;
using System.Text;

internal sealed class SubsetTagGenerator
{
    #region Static Fields

    private static Random hxu;

    #endregion

    #region Constructors and Destructors

    static SubsetTagGenerator()
    {
        hxu = new Random();
    }

    #endregion

    #region Methods

    public static string PrependTag(string name)
    {
        var tag = CreateRandomTag();
        return tag + name;
    }

    public static string CreateRandomTag()
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int index = 0; index < 6; index++)
        {
            // NextDouble is in [0, 1), so the value truncates to 65 through 90, 'A' to 'Z'; for
            // example, 0.5 gives 78, 'N'.
            int letter = (char) (ushort) (hxu.NextDouble()*26 + 65);
            stringBuilder.Append((char) (ushort) letter);
        }

        stringBuilder.Append('+');
        return stringBuilder.ToString();
    }

    #endregion
}
