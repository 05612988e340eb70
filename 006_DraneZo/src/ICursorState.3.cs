/// <summary>
/// Mutable position and length pair, each with a getter and a setter.
/// </summary>
internal interface ICursorState {
    int GetPosition();
    void SetPosition(int value);
    int GetLength();
    void SetLength(int value);
}
