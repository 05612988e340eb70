/*
 * Shape style contract with Get/Set pairs for opacity, miter limit, stroke width, color, font
 * name, dash style, line cap, shadow offsets, visibility, fill and name. It also has same-name
 * accessor pairs for spacing, start and end points, alignment, rotation, transform, background,
 * opacity, weights, border, width, height and content, plus a read-only Options and AddContent.
 */
using System.Drawing;

internal interface IShapeStyle2

{

	public abstract float GetOpacity();

	public abstract void SetOpacity(float value);

	public abstract float GetMiterLimit();

	public abstract void SetMiterLimit(float value);

	public abstract float GetStrokeWidth();

	public abstract void SetStrokeWidth(float value);

	/// <summary>
	/// Color is System.Drawing.Color, a struct, so the getter returns a copy of the value.
	/// </summary>
	public abstract Color GetColor();

	public abstract void SetColor(Color value);

	public abstract string GetFontName();

	public abstract void SetFontName(string value);

	public abstract BlendModeKind GetDashStyle();

	public abstract void SetDashStyle(BlendModeKind value);

	public abstract ElementKindKind GetLineCap();

	public abstract void SetLineCap(ElementKindKind value);

	public abstract float GetShadowX();

	public abstract void SetShadowX(float value);

	public abstract bool GetIsVisible();

	public abstract void SetIsVisible(bool value);

	public abstract CompositeMode GetFill();

	public abstract void SetFill(CompositeMode value);

	public abstract float GetShadowY();

	public abstract void SetShadowY(float value);

	public abstract string GetName();

	public abstract void SetName(string value);

	/// <summary>
	/// Getter and setter share one method name and differ by parameter count; a call with no
	/// argument reads, and a call with one argument writes.
	/// </summary>
	public abstract float Spacing();

	public abstract void Spacing(float value);

	public abstract IPaint StartPoint();

	public abstract void StartPoint(IPaint value);

	public abstract IFontMetrics2 Alignment();

	public abstract void Alignment(IFontMetrics2 value);

	public abstract float Rotation();

	public abstract void Rotation(float value);

	public abstract FontStyle3 Transform();

	public abstract void Transform(FontStyle3 value);

	public abstract Alignment5 Background();

	public abstract void Background(Alignment5 value);

	public abstract float Opacity();

	public abstract void Opacity(float value);

	/// <summary>
	/// Weights are given as a float array.
	/// </summary>
	public abstract float[] Weights();

	public abstract void Weights(float[] value);

	public abstract BorderStyle4 Border();

	public abstract void Border(BorderStyle4 value);

	public abstract float Width();

	public abstract void Width(float value);

	public abstract float Height();

	public abstract void Height(float value);

	public abstract IPaint EndPoint();

	public abstract void EndPoint(IPaint value);

	/// <summary>
	/// Options is read-only, with no setter overload.
	/// </summary>
	public abstract ItemHolder4 Options();

	public abstract IPathBuilder4 Content();

	public abstract void Content(IPathBuilder4 value);

	public abstract void AddContent(IPathBuilder4 path);
}
