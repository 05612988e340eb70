/// <summary>
/// Text and drawing contract with SetPosition, BeginText, EndText, ShowText and ClearText for text,
/// SetFont taking an oet, a size, a FontStyle and a string, and DrawBlock and DrawImage, each with
/// a trailing string.
/// </summary>
internal interface IPdfTextWriter
{
    void SetPosition(float p0, float p1);

    void BeginText();

    void SetFont(oet p0, float p1, System.Drawing.FontStyle p2, string p3);

    void EndText();

    void ShowText(string p0);

    void ClearText();

    void DrawBlock(System.Drawing.RectangleF p0, Block p1, string p2);

    void DrawImage(rau p0, string p1);
}
