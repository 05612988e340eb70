/*
 * A font whose character codes are always two bytes wide. Single bytes never match, lengths of
 * exactly two match, and code points match when they need more than one byte but are at most
 * 0xFFFF. One CMapAdapter serves both as parser and glyph metrics, and adding rules is refused.
 */
using System;
using System.Text;

// ReSharper disable once CheckNamespace
internal sealed class CompositeFont : FontBase
{
    protected CMapAdapter Glyphs;

    public CompositeFont(bool isActive)
    {
        SetIsActive(isActive);
        SetDescription(isActive ? StringDecoder2.GetString(1580229075) : StringDecoder2.GetString(1581184819));
        SetLayout(null);
        // The same adapter instance is returned by both BuildParser and GlyphMetrics.
        Glyphs = new CMapAdapter(this);
        Mode = RuleSetBase.RuleMode.Type0;
    }

    public override IObjectIdPool BuildParser() => Glyphs;

    public override IUintIndexMap GlyphMetrics() => Glyphs;

    public override RuleSetBase.Builder2 CreateBuilder() => RuleSetBase.Builder2.Type0;

    public override void AddRule(byte[] charCodes, byte[] glyphs)
    {
        // Rules cannot be added to this font; any call throws.
        throw new DraneZo.IncorrectFontUsageException(StringDecoder2.GetString(1581184962));
    }

    public override bool MatchesSingleByte(char charCode) => false;

    public override bool MatchesChars(char[] charCode, int charIndex) => charIndex == 2;

    public override bool MatchesCodePoint(uint charCode)
    {
        // Values that fit in one byte are rejected, so 0x41 fails while 0x4E2D passes.
        if (CharUtilities.FitsInOneByte(charCode))
            return false;
        return charCode <= 0xFFFF;
    }

    public override bool MatchesBytes(byte[] charCode, int charIndex) => charIndex == 2;

    public override uint GetRuleLength() => 2;

    public override bool MatchesLeadByte(byte charCode) => true;

    protected override bool HasRulesOfLength(
        int length) => length == 2;
}
