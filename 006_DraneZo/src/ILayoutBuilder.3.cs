/// <summary>
/// Builder contract whose Build turns a ckb into an lrs.
/// </summary>
internal interface ILayoutBuilder
{
    lrs Build(ckb p0);
}
