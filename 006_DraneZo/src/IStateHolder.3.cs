/// <summary>
/// Gets and sets primary and secondary DocumentSettings3 through overloaded method pairs instead of
/// properties.
/// </summary>
interface IStateHolder
{
    DocumentSettings3   PrimaryChild();
    void   PrimaryChild(DocumentSettings3 settings);
    DocumentSettings3   SecondaryChild();
    void   SecondaryChild(DocumentSettings3 settings);
}
