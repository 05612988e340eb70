/// <summary>
/// Record contract with a settable string name and a settable short code.
/// </summary>
internal interface IRecord
{
    string GetName();
    void SetName(string name);
    short GetCode();
    void SetCode(short code);
}
