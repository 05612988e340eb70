/*
 * Builds a catalog in its constructor from style keys, a named value, result codes and error
 * entries, and supplies ContentProcessor3 instances as its loaders. The static keys are shared by
 * every instance and added to the base class's glyph, record and tag collections. The extras
 * collection gets fixed entries grouped by TokenKind3, followed by every code and message pair
 * from ErrorInfo2.GetMessagesByCode. The three loader methods differ only in where the processor
 * takes its input from: nothing, a string or a stream.
 */
using System.Collections.Generic;
using System.IO;

#nullable disable

internal sealed class ProfileRegistry : ErrorCatalog2
{
    /// <summary>
    /// The four chapter keys carry the numbers 11 to 14 in order, each paired with a name from
    /// StringDecoder2.
    /// </summary>
    internal static readonly StyleKind5 ChapterTitleKey = new StyleKind5(11, StringDecoder2.GetString(1579585958));
    internal static readonly StyleKind5 ChapterPageKey = new StyleKind5(12, StringDecoder2.GetString(1579585971));
    internal static readonly StyleKind5 ChapterLevelKey = new StyleKind5(13, StringDecoder2.GetString(1579585629));
    internal static readonly StyleKind5 ChapterOrderKey = new StyleKind5(14, StringDecoder2.GetString(1579585642));
    internal static readonly NamedValue3 ListStyleTag = new NamedValue3(65, StringDecoder2.GetString(1579585658), false);
    /// <summary>
    /// The five item rules use consecutive codes 21 to 25, each created with false as the third
    /// argument.
    /// </summary>
    internal static readonly ResultCode ItemMarkerRule = new ResultCode(21, StringDecoder2.GetString(1579585543), false);
    internal static readonly ResultCode ItemIndentRule = new ResultCode(22, StringDecoder2.GetString(1579585558), false);
    internal static readonly ResultCode ItemBulletRule = new ResultCode(23, StringDecoder2.GetString(1579585569), false);
    internal static readonly ResultCode ItemNumberRule = new ResultCode(24, StringDecoder2.GetString(1579585586), false);
    internal static readonly ResultCode ItemSpacingRule = new ResultCode(25, StringDecoder2.GetString(1579585758), false);

    #region Constructors

    internal ProfileRegistry()
    {
        GetGlyphs().Add(ChapterTitleKey);
        GetGlyphs().Add(ChapterPageKey);
        GetGlyphs().Add(ChapterLevelKey);
        GetGlyphs().Add(ChapterOrderKey);

        GetRecords().Add(ListStyleTag);

        GetTags().Add(ItemMarkerRule);
        GetTags().Add(ItemIndentRule);
        GetTags().Add(ItemBulletRule);
        GetTags().Add(ItemNumberRule);
        GetTags().Add(ItemSpacingRule);

        // Each extra pairs a name with a TokenKind3 category and a number; numbers repeat across
        // categories, for example 6 under Structure and Font and 20 under Image and Table, and the
        // Link, Annotation and Form entries all use 0.
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579595490), TokenKind3.Document, 1));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579585946), TokenKind3.Structure, 6));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579594559), TokenKind3.Structure, 16));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579594698), TokenKind3.Structure, 17));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579594705), TokenKind3.Structure, 18));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579594749), TokenKind3.Structure, 9));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579597787), TokenKind3.Image, 20));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579597802), TokenKind3.Image, 21));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579596702), TokenKind3.Font, 6));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579597187), TokenKind3.Table, 7));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579597230), TokenKind3.Table, 20));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579597243), TokenKind3.Table, 21));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579596870), TokenKind3.Table, 24));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579596880), TokenKind3.Table, 25));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579596925), TokenKind3.Table, 26));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579596815), TokenKind3.Table, 18));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579596831), TokenKind3.Table, 19));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579596839), TokenKind3.Table, 29));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579597007), TokenKind3.Table, 30));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579582332), TokenKind3.Link, 0));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579582317), TokenKind3.Annotation, 0));
        GetExtras().Add(new ErrorInfo2(StringDecoder2.GetString(1579582265), TokenKind3.Form, 0));

        // The generic messages come after the categorized entries, built with the two-argument
        // ErrorInfo2 constructor taking the message first and the code second, in the order
        // GetMessagesByCode enumerates them.
        foreach (KeyValuePair<int, string> current in ErrorInfo2.GetMessagesByCode())
            GetExtras().Add(new ErrorInfo2(current.Value, current.Key));
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Creates a processor with no input text or stream, only the element and settings.
    /// </summary>
    internal override ExpressionParser4 CreateLoader(GraphicsElement2 element, ContextSettings settings)
    {
        return new ContentProcessor3(element, settings);
    }

    internal override ExpressionParser4 CreateLoaderFromString(string input, GraphicsElement2 element, ContextSettings settings)
    {
        return new ContentProcessor3(input, element, settings);
    }

    internal override ExpressionParser4 CreateLoaderFromStream(Stream input, GraphicsElement2 element, ContextSettings settings)
    {
        return new ContentProcessor3(input, element, settings);
    }

    #endregion
}
