/// <summary>
/// Contract for an object exposing a settable integer count and a double ratio.
/// </summary>
internal interface ICounter3 {
    int GetCount();
    void SetCount(int value);
    double GetRatio();
}
