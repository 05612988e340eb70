/// <summary>
/// Strokes from a source character map to a target character map with a pen, at a given origin and
/// size.
/// </summary>
internal interface IPathStroker {
    void Stroke(CharacterMap source, CharacterMap target, jxr pen, System.Drawing.PointF origin, System.Drawing.SizeF size);
}
