/*
 * Text processor that recognises input starting with any entry of a fixed prefix table and turns
 * the match into one centred formatted-text item at the layout cursor. IsMatch and BuildItems both
 * use FindPrefix, which checks the table in order and returns the first hit without its leading
 * character. BuildItems then moves the cursor right by the item's width and moves the read
 * position past the match.
 */
using System;
using System.Collections.Generic;

sealed internal class PrefixTextProcessor : ContentProcessor4
{
    private ElementFactory elementFactory;
    public PrefixTextProcessor(TextLayoutEngine engine) : base(engine)
    {
        InitializeFactory();
    }

    /// <summary>
    /// Order matters here: FindPrefix returns the first entry that matches, so an entry listed
    /// after a shorter entry it begins with can never be returned.
    /// </summary>
    private static readonly string[] prefixes = new[]
    {
        StringDecoder2.GetString(1579459623),
        StringDecoder2.GetString(1579459640),
        StringDecoder2.GetString(1579459788),
        StringDecoder2.GetString(1579459777),
        StringDecoder2.GetString(1579459797),
        StringDecoder2.GetString(1579459822),
        StringDecoder2.GetString(1579459811),
        StringDecoder2.GetString(1579459828),
        StringDecoder2.GetString(1579459721),
        StringDecoder2.GetString(1579459714),
        StringDecoder2.GetString(1579459735),
        StringDecoder2.GetString(1579459752),
        StringDecoder2.GetString(1579459773),
        StringDecoder2.GetString(1579459766),
        StringDecoder2.GetString(1579460427),
        StringDecoder2.GetString(1579460441),
        StringDecoder2.GetString(1579460463),
        StringDecoder2.GetString(1579460449),
        StringDecoder2.GetString(1579460475),
        StringDecoder2.GetString(1579460364),
        StringDecoder2.GetString(1579460353),
        StringDecoder2.GetString(1579460378),
        StringDecoder2.GetString(1579460396),
        StringDecoder2.GetString(1579460385),
        StringDecoder2.GetString(1579460405),
        StringDecoder2.GetString(1579460558),
        StringDecoder2.GetString(1579460547),
        StringDecoder2.GetString(1579460567),
        StringDecoder2.GetString(1579460584),
        StringDecoder2.GetString(1579460606),
        StringDecoder2.GetString(1579460492)
    };
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsExclusive()
    {
        return true;
    }
    public override bool IsMatch(string text)
    {
        return FindPrefix(text) != null;
    }
    public override System.Collections.Generic.List<ParseResult> BuildItems(string text, FontDescriptor font, TextLayoutEngine.LayoutCursor cursor, int index)
    {
        // Matches against the control word read at index, not against the whole text. If no prefix
        // matches, match is null and match.Length throws NullReferenceException unless an earlier
        // call fails first.
        System.String match = FindPrefix(RtfParser.ReadControlWord(text.Substring(index)));
        System.Collections.Generic.List<ParseResult> items = new System.Collections.Generic.List<ParseResult>();
        ParseResult item = elementFactory.CreateFormattedText(match, owner.GetCurrentTemplate(), cursor.offsetX, cursor.offsetY, owner.GetFontName(), System.Drawing.FontStyle.Regular, font.GetFontSize(), TextAlignment2.Center);
        items.Add(item);
        // The width is measured from the list just built, so the next item starts right after this
        // one.
        cursor.offsetX += LayoutUtils.GetHorizontalSpan(items);
        // The match has lost its prefix's first character, so a 4-character prefix moves the
        // position forward by 3.
        index += match.Length;
        // Saves the new read position in the inherited currentDepth field.
        currentDepth = index;
        return items;
    }
    private void InitializeFactory()
    {
        // Takes the shared element factory from SharedState once, at construction.
        elementFactory = SharedState.GetInstance().GetProvider();
    }

    private static System.String FindPrefix(string text)
    {
        foreach (var prefix in prefixes)
            if (text.StartsWith(prefix))
                return prefix.Substring(1);
        return null;
    }
}
