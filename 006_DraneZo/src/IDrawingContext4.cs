/// <summary>
/// Lists drawing calls for positioning, path begin and end, font-named text, images and action
/// rectangles, plus a Flush call.
/// </summary>
internal interface IDrawingContext4 { void MoveTo(float x, float y); void BeginPath(); void DrawText(FontFace font, float size, System.Drawing.FontStyle style, string text); void EndPath(); void SetFontName(string name); void Flush(); void AddAction(System.Drawing.RectangleF bounds, ActionType type, string target); void DrawImage(ImageNode image, string name); }
