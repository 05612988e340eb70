/*
 * Mutable drawing state: most properties come as Get and Set pairs (fill, stroke, clip, shape,
 * bounds, path, opacity, blend, width, layout, shadow, margin, gradient, dash, cap, mask, filter,
 * theme and more). Lifecycle calls Reset, Begin, Apply, Flush, Commit and Close sit beside them,
 * and SetParent links one state to another IGraphicsState.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

internal interface IGraphicsState
{
	void Reset();

	void Apply();

	/// <summary>
	/// IsValid is separate from IsLocked, GetEnabled and GetVisible; the four are distinct flags in
	/// the contract.
	/// </summary>
	bool IsValid();

	void Flush();

	void Close();

	void Begin();

	object GetTag();

	void SetParent(IGraphicsState parent);

	wcq GetFill();

	void SetFill(wcq fill);

	wcq GetStroke();

	void SetStroke(wcq stroke);

	pce GetClip();

	void SetClip(pce clip);

	jvr GetShape();

	void SetShape(jvr shape);

	vtx GetBounds();

	void SetBounds(vtx bounds);

	jbn GetPath();

	void SetPath(jbn path);

	float GetOpacity();

	void SetOpacity(float opacity);

	wmn GetBlend();

	void SetBlend(wmn blend);

	float GetWidth();

	void SetWidth(float width);

	pec GetLayout();

	void SetLayout(pec layout);

	int GetIndex();

	void SetIndex(int index);

	PointF GetOrigin();

	void SetOrigin(PointF origin);

	dvp GetShadow();

	void SetShadow(dvp shadow);

	uvz GetMargin();

	void SetMargin(uvz margin);

	int GetLevel();

	void SetLevel(int level);

	bool GetVisible();

	void SetVisible(bool visible);

	PointF GetOffset();

	void SetOffset(PointF offset);

	IDictionary<int, chk> GetEntries();

	void SetEntries(IDictionary<int, chk> entries);

	/// <summary>
	/// FindEntry returns a yvh by integer key, a different type from the chk values that GetEntries
	/// and SetEntries hold.
	/// </summary>
	yvh FindEntry(int key);

	bool GetEnabled();

	void SetEnabled(bool enabled);

	int GetOrder();

	void SetOrder(int order);

	aaxm GetMetrics();

	void SetMetrics(aaxm metrics);

	void Commit();

	/// <summary>
	/// Region uses the same jvr type as Shape, so the compiler cannot catch a mix-up between the
	/// two setters.
	/// </summary>
	jvr GetRegion();

	void SetRegion(jvr region);

	qsn GetMask();

	void SetMask(qsn mask);

	float GetScale();

	void SetScale(float scale);

	PointF GetCenter();

	void SetCenter(PointF center);

	PointF GetAnchor();

	void SetAnchor(PointF anchor);

	cus GetGradient();

	void SetGradient(cus gradient);

	float GetAngle();

	void SetAngle(float angle);

	gad GetDash();

	void SetDash(gad dash);

	dzw GetCap();

	void SetCap(dzw cap);

	/// <summary>
	/// GetLocation has no setter, unlike origin, center, anchor and offset; Nudge takes a PointF
	/// delta instead.
	/// </summary>
	PointF GetLocation();

	bool IsLocked();

	/// <summary>
	/// Takes a BitVector32, a 32-bit flag structure from System.Collections.Specialized.
	/// </summary>
	void LoadFlags(BitVector32 flags);

	void Nudge(PointF delta);

	kzq GetFilter();

	void SetFilter(kzq filter);

	vui GetTheme();

	void SetTheme(vui theme);

	/// <summary>
	/// Handler, container and owner all use the wiu type, so swapping these setters still compiles.
	/// </summary>
	wiu GetHandler();

	void SetHandler(wiu handler);

	wiu GetContainer();

	void SetContainer(wiu container);

	wiu GetOwner();

	void SetOwner(wiu owner);
}
