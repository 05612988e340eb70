using System.Text;

internal sealed class SpecialCharEscaper : INameResolver
{
    public string Resolve(string text)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            // Characters with Markdown meaning are escaped with a backslash, so they show as
            // literal text.
            switch (ch)
            {
                case '!':
                case '#':
                case '*':
                case '-':
                case '=':
                case '[':
                case '\\':
                case ']':
                case '_':
                case '`':
                case '|':
                case '~':
                    builder.Append('\\');
                    builder.Append(ch);
                    break;
                // Angle brackets are replaced rather than backslash-escaped.
                case '<':
                    builder.Append(StringDecoder2.GetString(1580669155));
                    break;
                case '>':
                    builder.Append(StringDecoder2.GetString(1580669172));
                    break;
                default:
                    builder.Append(ch);
                    break;
            }
        }

        return builder.ToString();
    }
}
