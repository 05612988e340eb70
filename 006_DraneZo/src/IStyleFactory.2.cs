/// <summary>
/// Factory mapping each input type to a node: three text-value overloads, plus rule, shape, image,
/// font-link and empty-table creation.
/// </summary>
internal interface IStyleFactory
{
    ITextNode CreateValue(dzt value);
    ITextNode CreateValue(lcr value);
    ITextNode CreateValue(aaey value);
    IFontResource CreateRule(ipn value);
    IShapeNode CreateShape(zvt value);
    ous CreateImage(ResultProvider value);
    ILinkNode CreateFont(aph value);
    ITableNode CreateEmpty();
}
