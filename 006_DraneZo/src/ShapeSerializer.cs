using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class ShapeSerializer : ControlSerializer
{
    protected override string Name()
    {
        return StringDecoder2.GetString(1580887717);
    }

    /// <summary>
    /// The serializer only accepts TextBlock nodes. The casts in the methods below depend on this.
    /// </summary>
    public override bool CanHandle(Node5 node) => node is TextBlock;

    protected override void WriteHeader(Element2 element, StreamHandler handler)
    {
        TextBlock block = element as TextBlock;
        // The header keys must match the keys read in ReadExtras exactly. Otherwise a saved
        // setting is silently lost on load.
        handler.GetSession().bbjz(StringDecoder2.GetString(1580887733), (object)block.GetUseAltText());
        handler.GetSession().bbjz(StringDecoder2.GetString(1580886340), (object)block.GetLineCount());
        // The alignment value is written here as an object, but it is read back as a hex color, so
        // its written form must be accepted by TryGetHexColor.
        handler.GetSession().bbjz(StringDecoder2.GetString(1580886356), (object)block.GetAlignment());
        handler.GetSession().bbjz(StringDecoder2.GetString(1580886372), (object)block.GetIsHighlighted());
        handler.GetSession().bbjz(StringDecoder2.GetString(1580928284), (object)block.GetOpacity());
    }

    protected override void WriteFooter(Element2 element, StreamHandler handler)
    {
        TextBlock block = element as TextBlock;
        handler.GetSession().bbjw(StringDecoder2.GetString(1580722842), (object)block.GetSize());
        handler.GetSession().bbjw(StringDecoder2.GetString(1580725621), (object)block.GetText());
        handler.GetSession().bbjw(StringDecoder2.GetString(1580886390), (object)block.GetDisplayText());
        handler.GetSession().bbjw(StringDecoder2.GetString(1580887100), (object)block.GetFont());
    }

    /// <summary>
    /// Every setting is optional. Keys that are missing or fail to parse leave the default from
    /// CreateModel in place.
    /// </summary>
    protected override void ReadExtras(Element2 element, ScopedValueReader reader)
    {
        TextBlock block = element as TextBlock;
        bool uimPaperMode;
        if(reader.TryGetBool(StringDecoder2.GetString(1580887733), out uimPaperMode))
            block.SetUseAltText(uimPaperMode);
        int numberofPages;
        if(reader.TryGetInt(StringDecoder2.GetString(1580886340), out numberofPages))
            block.SetLineCount(numberofPages);
        ColorValue9 units;
        if(reader.TryGetHexColor(StringDecoder2.GetString(1580886356), out units))
            block.SetAlignment(units);
        bool revertMediaBox;
        if(reader.TryGetBool(StringDecoder2.GetString(1580886372), out revertMediaBox))
            block.SetIsHighlighted(revertMediaBox);
        float floatToUse;
        if(reader.TryGetFloat(StringDecoder2.GetString(1580928284), out floatToUse))
            block.SetOpacity(floatToUse);
        SizeF size;
        if(reader.TryGetScopedSize(StringDecoder2.GetString(1580722842), out size))
            block.SetSize(size);
        string producer;
        if(reader.TryGetScopeValue(StringDecoder2.GetString(1580725621), out producer))
            block.SetText(producer);
        string creator;
        if(reader.TryGetScopeValue(StringDecoder2.GetString(1580886390), out creator))
            block.SetDisplayText(creator);
        TextFont font;
        if(reader.TryGetFont(StringDecoder2.GetString(1580887100), out font))
            block.SetFont(font);
    }

    protected override Element2 CreateModel() => (Element2)new TextBlock();
}
