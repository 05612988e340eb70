/// <summary>
/// Stores an rtk value either by integer index or by string name.
/// </summary>
internal interface ISettable {
void Set(int index, rtk value);
void Set(string name, rtk value);
}
