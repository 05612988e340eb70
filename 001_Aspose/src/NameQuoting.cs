/// <summary>
/// Returns true when the first character is a decimal digit (char.IsDigit). It also returns true
/// when any character is a space, one of the listed ASCII punctuation marks, a non-breaking space,
/// a right single or double curly quote, an ideographic space, or any character above U+FF00.
/// Otherwise it returns false, so an empty string gives false. A null name throws at ToCharArray.
/// </summary>
internal sealed class NameQuoting
{
    internal static bool NeedsQuoting(string name)
    {
        char[] chars = name.ToCharArray();
        if (chars.Length != 0 && char.IsDigit(chars[0]))
        {
            return true;
        }
        for (int index = 0; index < chars.Length; index++)
        {
            switch (chars[index])
            {
                case ' ':
                case '!':
                case '"':
                case '#':
                case '$':
                case '%':
                case '&':
                case '\'':
                case '(':
                case ')':
                case '+':
                case ',':
                case '-':
                case '.':
                case '<':
                case '=':
                case '>':
                case '@':
                case '\\':
                case '{':
                case '|':
                case '}':
                case '~':
                case '\u00a0':
                case '’':
                case '”':
                case '\u3000':
                    return true;

                default:
                    if (chars[index] > '\uff00')
                    {
                        return true;
                    }
                    break;
            }
        }
        return false;
    }
}
