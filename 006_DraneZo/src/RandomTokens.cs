/*
 * Builds random prefixes of six capital letters followed by '+', and prepends them to names using
 * one shared Random created in the static constructor.
 */
using System.Text;

internal sealed class RandomTokens
{
    private static System.Random random;

    public static string WithRandomPrefix(string name)
    {
        string text = CreateRandomPrefix();
        return text + name;
    }

    public static string CreateRandomPrefix()
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < 6; i++)
        {
            // NextDouble lies in [0,1), so the value times 26 plus 65 truncates to codes 65
            // through 90, that is 'A' to 'Z'. For example, 0.5 gives 78, which is 'N'.
            stringBuilder.Append((char)((ushort)(random.NextDouble() * 26.0 + 65.0)));
        }
        stringBuilder.Append('+');
        return stringBuilder.ToString();
    }

    static RandomTokens()
    {
        random = new System.Random();
    }
}
