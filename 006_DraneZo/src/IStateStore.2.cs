/// <summary>
/// Reports whether it can read and write, and accepts a name and a string value.
/// </summary>
internal interface IStateStore
{
bool CanRead();
bool CanWrite();
void SetName(string value);
void SetValue(string value);
} // END interface
