/*
 * Gives each CharacterClass a name, width and code by indexing three static arrays with the enum's
 * integer value.
 */
using Aspose.Pcl.Font;

internal sealed class CharacterClassTables
{
    private static string[] classNames;

    private static int[] widths;

    private static int[] codes;

    public static string GetClassName(CharacterClass characterClass)
    {
        return classNames[(int)characterClass];
    }

    public static int GetWidth(CharacterClass characterClass)
    {
        return widths[(int)characterClass];
    }

    /// <summary>
    /// When useCode is true, this returns the code entry, not the width, so it matches GetCode.
    /// </summary>
    public static int GetWidth(CharacterClass characterClass, bool useCode)
    {
        if (useCode)
        {
            return codes[(int)characterClass];
        }
        return widths[(int)characterClass];
    }

    public static int GetCode(CharacterClass characterClass)
    {
        return codes[(int)characterClass];
    }
}
