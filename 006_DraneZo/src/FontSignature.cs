/// <summary>
/// Plain value struct of fourteen fields: four Unicode range words, a ushort Panose, two code page
/// range words and seven class flag words.
/// </summary>
internal struct FontSignature {
    internal uint UnicodeRange1;
    internal uint UnicodeRange2;
    internal uint UnicodeRange3;
    internal uint UnicodeRange4;
    internal ushort Panose;
    internal uint CodePageRange1;
    internal uint CodePageRange2;
    internal uint ClassFlags1;
    internal uint ClassFlags2;
    internal uint ClassFlags3;
    internal uint ClassFlags4;
    internal uint ClassFlags5;
    internal uint ClassFlags6;
    internal uint ClassFlags7;
}
