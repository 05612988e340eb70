/// <summary>
/// Supplies a brush, stroke, text style, effects and transform, plus an enabled flag.
/// </summary>
internal interface IStyleProvider2
{
BrushHandle GetBrush();
MemberKind GetStroke();
TextStyle GetTextStyle();
bool IsEnabled();
EffectSet GetEffects();
TransformValue GetTransform();
} // END interface
