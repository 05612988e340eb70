/*
 * Holds one text-direction value and exposes it as a single described entry for resource building.
 */
using System.ComponentModel;

/// <summary>
/// Represents the text direction of text.
/// </summary>
internal sealed class TextDirectionHolder : IResources
{
    /// <summary>
    /// NullValue is an ordinary member with its own description, so it is stored and emitted like
    /// any other direction.
    /// </summary>
    internal enum WtextDirectionValue
    {
        [Description("lrTb")]
        LeftToRightTopToBottom = 0,
        [Description("tbRl")]
        TopToBottomRightToLeft = 1,
        [Description("btLr")]
        BottomToTopLeftToRight = 2,
        [Description("lrTbV")]
        LeftToRightTopToBottomVertical = 3,
        [Description("tbRlV")]
        TopToBottomRightToLeftVertical = 4,
        [Description("null value")]
        NullValue = 5
    }

    private WtextDirectionValue textDirection;

    internal TextDirectionHolder(WtextDirectionValue dir)
    {
        textDirection = dir;
    }
    public WtextDirectionValue GetTextDirection(){
        return textDirection;
    }
    public void SetTextDirection(WtextDirectionValue dir) {
        textDirection = dir;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        ItemDescriptor2[] res = new ItemDescriptor2[1];
        // Exactly one entry is produced, under a fixed name, holding the current value, NullValue
        // included.
        res[0] = ItemDescriptor2.CreateDescribed<WtextDirectionValue>(StringDecoder2.GetString(1580719538), textDirection);
        return res;
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        // This type has no link entries.
        return new ItemDescriptor4[0];
    }
}
