/// <summary>
/// Text output surface with BeginText and EndText, MoveTo and NextLine, SetLeading, and a SetColor
/// taking three floats. ShowText and ShowTextAligned take a FontStyle and an ArgbColor, while
/// ShowTextAt places a tob at given coordinates.
/// </summary>
internal interface ITextCanvas
{
    void MoveTo(float p0, float p1);
    void BeginText();
    void SetColor(float p0, float p1, float p2);
    void EndText();
    void NextLine();
    void SetLeading(float p0);
    void ShowText(pjh p0, string p1, float p2, System.Drawing.FontStyle p3, ArgbColor p4, float p5, string p6);
    void ShowTextAligned(pjh p0, string p1, float p2, System.Drawing.FontStyle p3, ArgbColor p4, string p5, string p6);
    void ShowTextAt(float p0, float p1, tob p2, string p3);
}
