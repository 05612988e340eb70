/// <summary>
/// A state value paired with an integer index that can be set.
/// </summary>
internal interface IIndexedState
{
    StateValue GetState();
    int GetIndex();
    void SetIndex(int index);
}
