/// <summary>
/// Contract for a value held as bytes or text, with emptiness and text checks, search by text, byte
/// replacement and appending of a graphics state.
/// </summary>
internal interface IBinaryValue {
    bool IsEmpty();
    bool IsText();
    string GetText();
    byte[] GetBytes();
    void SetBytes(byte[] bytes);
    int IndexOfText(string text);
    void Append(IGraphicsState3 state);
    string ToString();
}
