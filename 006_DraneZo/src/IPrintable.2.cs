/// <summary>
/// Takes no target, so the implementation decides where output goes.
/// </summary>
internal interface IPrintable
{
    void Print();
}
