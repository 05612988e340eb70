/// <summary>
/// Stores and returns one Pair child through a setter and a getter.
/// </summary>
internal interface IChildHolder {
    void SetChild(Pair child);
    Pair GetChild();
}
