/// <summary>
/// Sets a mode, indexed doubles and a name; Build then returns a Leaf.
/// </summary>
internal interface IStyleWriter
{
    void SetMode(int mode);
    void SetValue(int index, double value);
    void SetName(string name);
    Leaf Build();
}
