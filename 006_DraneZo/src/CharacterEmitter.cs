/// <summary>
/// Writes one character with its code by getting a CharWriter from the style properties given at
/// construction, fetched anew on each call, and passing both values to it.
/// </summary>
internal sealed class CharacterEmitter
{
    private readonly IStyleProperties properties;

    internal CharacterEmitter(IStyleProperties properties)
    {
        this.properties = properties;
    }

    public void WriteCharacter(ushort code, char character)
    {
        CharWriter writer = this.properties.__n65531707ff5308588b47cd10();
        writer.fwht(character, code);
    }
}
