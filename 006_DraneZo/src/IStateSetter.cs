/// <summary>
/// Sets flag, name, index, pair and visibility state, and has separate Reset and Commit calls.
/// </summary>
internal interface IStateSetter
{
    void SetFlag(bool value);

    void SetPair(string name, string value);

    void SetIndex(int index);

    void SetName(string name);

    void Reset();

    void SetVisible(bool visible);

    void Commit();
}
