/// <summary>
/// Exposes a name string and a short priority, each with a getter and setter.
/// </summary>
internal interface IPrioritized
{
    string GetName();
    void SetName(string value);
    short GetPriority();
    void SetPriority(short value);
}
