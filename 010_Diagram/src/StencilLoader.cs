/// <summary>
/// Converts objects to and from a small JSON-style text that carries only public string properties.
/// SerializeObject writes each readable string property as a quoted key and value.
/// DeserializeObject parses the same shape back, and ReadString and SkipWhitespace advance the text
/// and position fields it sets, so all three share one cursor per instance. Values other than
/// quoted strings or the null literal are rejected.
/// </summary>
internal sealed class StencilLoader {
    private string text;
    private int position;
    public StencilLoader() {
    }
    public string SerializeObject<T>(T value) where T : class {
        // A null object gives the null literal alone, with no braces.
        if ((object)value == null) {
            return StringTable.GetString2(-231372777);
        }
        System.Text.StringBuilder builder;
        bool first;
        // Properties come from T's compile-time type, so members declared only on a derived
        // runtime type are skipped; reflection does not promise their order.
        System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
        builder = new System.Text.StringBuilder();
        builder.Append('{');
        first = true;
        foreach (System.Reflection.PropertyInfo property in properties) {
            // Non-string properties are skipped without a comma. For Name="a", Size=3 and
            // Note=null, only Name and Note are written, with Note as the null literal.
            if (property.CanRead && property.PropertyType == typeof(string)) {
                string propertyValue = (string)property.GetValue((object)value, (object[])null);
                if (!first) {
                    builder.Append(',');
                }
                first = false;
                AppendString(property.Name, builder);
                builder.Append(':');
                AppendString(propertyValue, builder);
            }
        }
        builder.Append('}');
        return builder.ToString();
    }
    /// <summary>
    /// Quotes and escapes one value; null becomes the unquoted null literal.
    /// </summary>
    private void AppendString(string value, System.Text.StringBuilder builder) {
        if (value == null) {
            builder.Append(StringTable.GetString2(-231372777));
            return;
        }
        builder.Append('"');
        char current;
        string source = value;
        for (int index = 0; index < source.Length; index++) {
            current = source[index];
            switch (current) {
            case '"':
                builder.Append(StringTable.GetString2(-231372566));
                continue;
            case '\u0008':
                builder.Append(StringTable.GetString2(-231372573));
                continue;
            case '\u000C':
                builder.Append(StringTable.GetString2(-231372556));
                continue;
            case '\n':
                builder.Append(StringTable.GetString2(-231449718));
                continue;
            case '\r':
                builder.Append(StringTable.GetString2(-231372595));
                continue;
            case '\t':
                builder.Append(StringTable.GetString2(-231372602));
                continue;
            // Vertical tab, like every other character below a space that has no case of its own,
            // falls through to the numeric escape below.
            case '\u000B':
                break;
            default:
                // Backslash gets its own escape string before the generic checks.
                if (current == '\\') {
                    builder.Append(StringTable.GetString2(-231349104));
                    continue;
                }
                break;
            }
            // Control characters are written through a table format string given their code; all
            // other characters are copied as they are.
            if (current < ' ') {
                builder.AppendFormat(StringTable.GetString2(-231372577), (object)(int)current);
            } else {
                builder.Append(current);
            }
        }
        builder.Append('"');
    }
    public T DeserializeObject<T>(string json) where T : class, new() {
        // Null or blank input returns null rather than throwing.
        if (json == null || json.Trim().Length == 0) {
            return default(T);
        }
        text = json;
        position = 0;
        SkipWhitespace();
        if (text[position] != '{') {
            throw new System.FormatException(StringTable.GetString2(-231372626));
        }
        position++;
        T result = System.Activator.CreateInstance<T>();
        string value;
        System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
        SkipWhitespace();
        // Each pass reads one key, a colon and a value, then requires a comma or the closing
        // brace.
        while (text[position] != '}') {
            string key = ReadString();
            SkipWhitespace();
            if (text[position] != ':') {
                throw new System.FormatException(StringTable.GetString2(-231372667));
            }
            position++;
            SkipWhitespace();
            // Only a quoted string or the null literal is accepted; numbers, booleans and nested
            // objects throw a FormatException that includes the position.
            if (text[position] == '"') {
                value = ReadString();
            } else if (text.IndexOf(StringTable.GetString2(-231372777), position, 4) == position) {
                value = null;
                position += 4;
            } else {
                throw new System.FormatException(string.Concat((object)StringTable.GetString2(-231372949), (object)position, (object)StringTable.GetString2(-231416409)));
            }
            // Keys match writable string properties, ignoring case. Unknown keys are dropped, and
            // a repeated key keeps its last value.
            foreach (System.Reflection.PropertyInfo property in properties) {
                if (property.CanWrite && property.PropertyType == typeof(string) && string.Equals(property.Name, key, System.StringComparison.OrdinalIgnoreCase)) {
                    property.SetValue((object)result, (object)value, (object[])null);
                    break;
                }
            }
            SkipWhitespace();
            // After a comma the loop test sees a closing brace, so a trailing comma, as in
            // {"a":"b",}, is accepted.
            if (text[position] == ',') {
                position++;
                SkipWhitespace();
            } else {
                if (text[position] == '}') {
                    break;
                }
                throw new System.FormatException(StringTable.GetString2(-231373010));
            }
        }
        // Text after the closing brace is not examined.
        if (text[position] != '}') {
            throw new System.FormatException(StringTable.GetString2(-231373026));
        }
        return result;
    }
    /// <summary>
    /// Starts at the opening quote and leaves position just past the closing quote.
    /// </summary>
    private string ReadString() {
        if (text[position] != '"') {
            throw new System.FormatException(StringTable.GetString2(-231372805));
        }
        position++;
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (; position < text.Length && text[position] != '"'; position++) {
            char current = text[position];
            if (current == '\\') {
                position++;
                if (position >= text.Length) {
                    throw new System.FormatException(StringTable.GetString2(-231372846));
                }
                current = text[position];
                switch (current) {
                case '"':
                    builder.Append('"');
                    continue;
                case '\\':
                    builder.Append('\\');
                    continue;
                case '/':
                    builder.Append('/');
                    continue;
                case 'b':
                    builder.Append('\u0008');
                    continue;
                case 'f':
                    builder.Append('\u000C');
                    continue;
                case 'n':
                    builder.Append('\n');
                    continue;
                case 'r':
                    builder.Append('\r');
                    continue;
                case 't':
                    builder.Append('\t');
                    continue;
                case 'u':
                    if (position + 5 > text.Length) {
                        throw new System.FormatException(StringTable.GetString2(-231372916));
                    }
                    builder.Append((char)int.Parse(text.Substring(position + 1, 4), System.Globalization.NumberStyles.HexNumber));
                    position += 4;
                    continue;
                default:
                    throw new System.FormatException(string.Concat((object)StringTable.GetString2(-231373203), (object)current));
                }
            }
            builder.Append(current);
        }
        // Reaching the end of the text without a closing quote throws.
        if (position >= text.Length || text[position] != '"') {
            throw new System.FormatException(StringTable.GetString2(-231373234));
        }
        position++;
        return builder.ToString();
    }
    /// <summary>
    /// Uses char.IsWhiteSpace, which covers the full Unicode whitespace set.
    /// </summary>
    private void SkipWhitespace() {
        while (position < text.Length && char.IsWhiteSpace(text[position])) {
            position++;
        }
    }
}
