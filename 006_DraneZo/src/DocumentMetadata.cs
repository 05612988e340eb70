/*
 * Reads eight document properties from a parse context by fixed numeric keys when constructed, and
 * joins them into one labelled string in ToString.
 */
using System.Text;

internal sealed class DocumentMetadata
{
    public BlockValue Title;
    public BlockValue Subtitle;
    public BlockValue Author;
    public BlockValue Subject;
    public DualSurfaceState Width;
    public DualSurfaceState Height;
    public BlockValue Color;
    public BlockValue Border;

    /// <summary>
    /// Six keys are converted to BlockValue with one conversion method, while the two size keys,
    /// 223 and 222, go through another that yields DualSurfaceState.
    /// </summary>
    public DocumentMetadata(ParseContext context)
    {
        Title = context.alau(151).__na0ba9654c4432c8d4b8ad9cf();
        Subtitle = context.alau(148).__na0ba9654c4432c8d4b8ad9cf();
        Author = context.alau(149).__na0ba9654c4432c8d4b8ad9cf();
        Subject = context.alau(150).__na0ba9654c4432c8d4b8ad9cf();
        Width = context.alau(223).__n4b9047cade24c22d216ed993();
        Height = context.alau(222).__n4b9047cade24c22d216ed993();
        Color = context.alau(233).__na0ba9654c4432c8d4b8ad9cf();
        Border = context.alau(91).__na0ba9654c4432c8d4b8ad9cf();
    }

    /// <summary>
    /// Fields are written in declaration order between decoded separator strings. One separator id
    /// goes between fields of the same group, and other ids open the size group, open the color
    /// group and close the text. A null field appends nothing because of the null-conditional call,
    /// which leaves two separators next to each other.
    /// </summary>
    public override string ToString()
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.Append(StringDecoder2.GetString(1579543293));
        stringBuilder.Append(Title?.ToString());
        stringBuilder.Append(StringDecoder2.GetString(1580704150));
        stringBuilder.Append(Subtitle?.ToString());
        stringBuilder.Append(StringDecoder2.GetString(1580704150));
        stringBuilder.Append(Author?.ToString());
        stringBuilder.Append(StringDecoder2.GetString(1580704150));
        stringBuilder.Append(Subject?.ToString());
        stringBuilder.Append(StringDecoder2.GetString(1579543202));
        stringBuilder.Append(Width?.ToString());
        stringBuilder.Append(StringDecoder2.GetString(1580704150));
        stringBuilder.Append(Height?.ToString());
        stringBuilder.Append(StringDecoder2.GetString(1579545949));
        stringBuilder.Append(Color?.ToString());
        stringBuilder.Append(StringDecoder2.GetString(1580704150));
        stringBuilder.Append(Border?.ToString());
        stringBuilder.Append(StringDecoder2.GetString(1580210716));
        return stringBuilder.ToString();
    }
}
