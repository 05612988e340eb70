/// <summary>
/// Name that is stored through a setter overload and read back through its getter.
/// </summary>
internal interface INameHolder
{
    void Name(string value);
    string Name();
}
