/// <summary>
/// Declares a readable and settable integer limit.
/// </summary>
internal interface IRtfOptions {
    int GetLimit();
    void SetLimit(int value);
}
