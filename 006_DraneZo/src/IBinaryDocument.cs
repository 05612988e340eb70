/// <summary>
/// Named byte payload with validity and emptiness checks, lookup of an index by name and a
/// graphics-state hook.
/// </summary>
internal interface IBinaryDocument
{
    bool GetIsValid();
    bool GetIsEmpty();
    string GetName();
    byte[] GetBytes();
    void SetBytes(byte[] bytes);
    int IndexOf(string name);
    void Accept(IGraphicsState3 state);
    string ToString();
}
