/// <summary>
/// Reads and writes a SizeF size.
/// </summary>
internal interface ISizeable
{
    System.Drawing.SizeF GetSize();

    void SetSize(System.Drawing.SizeF size);
}
