/*
 * Text drawing contract covering position, font through msu with size and FontStyle, text runs,
 * saved state, boxed text, and text placed at a uxh position.
 */
using System.Drawing;

interface ITextDrawer
{
    void SetPosition(float x, float y);

    void BeginText();

    void SetFont(msu font, float size, FontStyle style, string name);

    void EndText();

    void ShowText(string text);

    void SaveState();

    void DrawTextBox(RectangleF bounds, PathData path, string text);

    void DrawTextAt(uxh position, string text);
}
