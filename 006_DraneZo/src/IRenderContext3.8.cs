/*
 * Disposable render-context contract that is mostly getters for resolved visual properties: stroke
 * and fill brushes, transform, clip, opacity, blend mode and dash array, edges, padding, scale,
 * rise and spacing, 3D angles, perspective and origins, and filter, shadow, glow and reflection
 * effects. Linear and radial brushes are created within an IResourceScope. Lengths come back as
 * IBoundNode, while opacity and the three angles are plain floats.
 */
using System;

[ComponentFlags(SpecLevel.Level2)]
internal interface IRenderContext3 : IDisposable
{
	FontState GetStrokeBrush();

	FontState GetFillBrush();

	IResourceType CreateLinearBrush(IResourceScope scope);

	IResourceType CreateRadialBrush(IResourceScope scope);

	IPathContext2 GetTransform();

	IBoundNode GetHeight();

	IBoundNode GetDepth();

	ClipShape GetClip();

	float GetOpacity();

	BlendModeKind GetBlendMode();

	IBoundNode GetLeft();

	float[] GetDashArray();

	IBoundNode GetWidth();

	IBoundNode GetScaleX();

	IBoundNode GetScaleY();

	IBoundNode GetTop();

	IBoundNode GetRight();

	IBoundNode GetBottom();

	IBoundNode GetPadTop();

	IBoundNode GetPadLeft();

	IBoundNode GetPadRight();

	IBoundNode GetPadBottom();

	IBoundNode GetRise();

	ICssValue GetMatrix();

	IBoundNode GetSpacing();

	float GetAngleX();

	float GetAngleY();

	float GetAngleZ();

	ICssValue GetPerspective();

	OriginValue GetOriginX();

	OriginValue GetOriginY();

	OriginValue GetOriginZ();

	ICssValue GetOffset();

	FilterList GetFilter();

	ICssValue GetShadow();

	ICssValue GetGlow();

	ICssValue GetReflection();
}
