/// <summary>
/// Wraps a KeywordOperator, an ImageBase definition and a position, and passes 12 and null to its
/// base. GetContainer returns the keyword, and GetLabel returns the definition's name. The writer
/// method emits decoded text, then the keyword's Start, '+', Length, more decoded text and alka.
/// Clone builds a new KeywordOperator with those three values and adds the original's parent node
/// as its child. The clone reuses the same definition and index.
/// </summary>
internal sealed class SumExpressionNode : TextSegment5
{
private readonly BaseNode keyword;

private readonly ImageBase definition;

private readonly int index;

internal SumExpressionNode(KeywordOperator node, ImageBase image, int position)
: base(12, null)
{
keyword = node;
definition = image;
index = position;
}

internal override ResourceBase2 GetContainer()
{
return keyword;
}

internal string GetLabel()
{
return definition.GetName();
}

internal ImageBase GetDefinition()
{
return definition;
}

internal int GetIndex()
{
return index;
}

internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter writer)
{
writer.cgwc(StringDecoder2.GetString(1579581489));
writer.cgvz(StringDecoder2.GetString(1580704169)).cgwo(keyword.Start).cgvy('+')
.cgwo(keyword.Length)
.cgvz(StringDecoder2.GetString(1579583129))
.cgwo(keyword.alka);
}

internal override ResourceBase2 Clone()
{
KeywordOperator copy = new KeywordOperator
{
alka = keyword.alka,
Start = keyword.Start,
Length = keyword.Length
};
copy.GetChildren().Add(keyword.GetParentNode());
return new SumExpressionNode(copy, definition, index);
}
}
