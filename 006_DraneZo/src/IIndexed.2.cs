/// <summary>
/// Holder of an IItem whose index can be read and reassigned through the Index overloads.
/// </summary>
internal interface IIndexed
{
    IItem Item();
    int Index();
    void Index(int value);
}
