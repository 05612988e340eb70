/// <summary>
/// A target onto which items are drawn and from which they are removed.
/// </summary>
internal interface IRenderTarget2 {
    void Draw(sik item);
    void Remove(sik item);
}
