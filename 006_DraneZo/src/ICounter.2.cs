/// <summary>
/// Readable and settable integer count, plus a ratio reported as a double.
/// </summary>
internal interface ICounter {
    int GetCount();
    void SetCount(int count);
    double GetRatio();
}
