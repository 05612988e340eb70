/// <summary>
/// Holds a SizeF that callers can read and replace.
/// </summary>
internal interface ISizeProvider {
    System.Drawing.SizeF GetSize();
    void SetSize(System.Drawing.SizeF size);
}
