/// <summary>
/// Parses a non-negative decimal length. It skips leading whitespace and accepts an optional '+',
/// digits, an optional fraction and an optional '%' marking a percentage. Input that is empty, all
/// whitespace or lacking a leading digit yields None. Anything after the number is ignored.
/// </summary>
internal sealed class NumberParser : IFactory4<LengthValue>
{
    public OptionalValue<LengthValue> CreateItem(string data)
    {
        var reader = new CharReader(data);
        int c;
        do
        {
            c = reader.Read();
            if (c == -1)
                break;
        } while (CharClassifier.IsWhiteSpace(c));

        if (c == -1)
            return OptionalValue<LengthValue>.None();

        if (c == '+')
        {
            c = reader.Read();
            if (c == -1)
                return OptionalValue<LengthValue>.None();
        }

        // A sign of '-' or a leading '.' such as ".5" yields None.
        if (!CharClassifier.IsDigit(c))
            return OptionalValue<LengthValue>.None();

        float length = 0;
        do
        {
            length *= 10;
            length += c - '0';

            c = reader.Read();
        } while (c != -1 && CharClassifier.IsDigit(c));

        if (c == -1)
            return OptionalValue<LengthValue>.Some(new LengthValue(length));

        if (c == '.')
        {
            c = reader.Read();
            // A trailing point with no digits, as in "12.", still yields 12.
            if (c == -1 || !CharClassifier.IsDigit(c))
                return OptionalValue<LengthValue>.Some(new LengthValue(length));
            int factor = 1;
            do
            {
                factor *= 10;

                // For "3.25" this adds 2/10 and then 5/100 to 3, giving 3.25.
                length += (float)(c - '0') / factor;

                c = reader.Read();
                if (c == -1)
                    return OptionalValue<LengthValue>.Some(new LengthValue(length));
            } while (CharClassifier.IsDigit(c));
        }

        // '%' counts only directly after the digits, so "50%" is a percentage of 50, while "50 %"
        // is a plain 50.
        if (c == '%')
            return OptionalValue<LengthValue>.Some(new LengthValue(length, true));

        return OptionalValue<LengthValue>.Some(new LengthValue(length));
    }
}
