/// <summary>
/// Holds a single character that Parse reads from position 2 of the input. Accept hands that
/// character to the context's formatter as padding, or clears the padding when the character is
/// '\0'.
/// </summary>
internal sealed class CharacterToken : NumberFormatterBase
{
    internal char character;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196890);
    }

    public char GetCharacter()
    {
        return character;
    }

    public void SetCharacter(char value)
    {
        character = value;
    }

    public override int Parse(string value)
    {
        // Inputs of two characters or fewer leave the character and IsEnabled unchanged, while
        // "ab*" sets '*'.
        if (value.Length > 2)
        {
            character = value[2];
            IsEnabled = true;
        }

        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (character == '\0')
        {
            context.GetFormatter().ClearPadding();
        }
        else
        {
            context.GetFormatter().SetPadding(character);
        }
    }

    public override string ToString()
    {
        // Only a parsed token prints its key followed by the character and a semicolon.
        if (IsEnabled)
        {
            return StringDecoder2.GetString(1581196890) + character + ";";
        }

        return StringDecoder2.GetString(1581196909);
    }
}
