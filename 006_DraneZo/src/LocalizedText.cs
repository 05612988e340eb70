/// <summary>
/// Text record holding an index, a mnemonic character, a start-and-length span and a language.
/// </summary>
internal sealed class LocalizedText {
    public string Text;
    public int Index;
    public char Mnemonic;
    public int Start;
    public int Length;
    public string Language;
}
