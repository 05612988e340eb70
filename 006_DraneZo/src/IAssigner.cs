/// <summary>
/// Assigns an aaal value to a slot chosen either by integer index or by name.
/// </summary>
internal interface IAssigner
{
    void Assign(int index, aaal value);
    void Assign(string name, aaal value);
}
