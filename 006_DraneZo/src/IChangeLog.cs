/// <summary>
/// Records insert, remove, replace and update of items, and describes a range given by start and
/// count.
/// </summary>
internal interface IChangeLog {
    void Insert(IDescriber item);
    void Remove(IDescriber item);
    void Replace(IDescriber item);
    void Update(IDescriber item);
    string Describe(int start, int count);
}
