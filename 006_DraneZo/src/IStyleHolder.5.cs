/// <summary>
/// Mutable style state for an element, most of it exposed through matched get/set pairs for font,
/// brush, pen, borders, shadow, margin, padding, geometry, transform, clip, text settings and
/// header, footer and content parts. Lifecycle members sit alongside them: Reset, Apply, Commit,
/// Rollback, Refresh, Clear, CopyFrom and the IsDirty query. Several pairs share types: font and
/// brush both use lqf, border and top border use ynv, and header, footer and content use mke. Flags
/// are written as a BitVector32 but read back only as the HasFlags boolean, and GetChild takes an
/// int index with no matching setter.
/// </summary>
internal interface IStyleHolder
{void Reset();
	void Apply();
	bool IsDirty();
	void Commit();
	void Rollback();
	void Refresh();
	object GetTag();
	void CopyFrom(IStyleHolder p0);
	lqf GetFont();
	void SetFont(lqf p0);
	lqf GetBrush();
	void SetBrush(lqf p0);
	ip GetPen();
	void SetPen(ip p0);
	ynv GetBorder();
	void SetBorder(ynv p0);
	cvj GetShadow();
	void SetShadow(cvj p0);
	oms GetMargin();
	void SetMargin(oms p0);
	float GetOpacity();
	void SetOpacity(float p0);
	icg GetPadding();
	void SetPadding(icg p0);
	float GetRotation();
	void SetRotation(float p0);
	hzi GetAlignment();
	void SetAlignment(hzi p0);
	int GetZIndex();
	void SetZIndex(int p0);
	System.Drawing.PointF GetLocation();
	void SetLocation(System.Drawing.PointF p0);
	vr GetSize();
	void SetSize(vr p0);
	tyb GetAnchor();
	void SetAnchor(tyb p0);
	int GetLayer();
	void SetLayer(int p0);
	bool IsVisible();
	void SetVisible(bool p0);
	System.Drawing.PointF GetOffset();
	void SetOffset(System.Drawing.PointF p0);
	System.Collections.Generic.IDictionary<int, rut> GetAttributes();
	void SetAttributes(System.Collections.Generic.IDictionary<int, rut> p0);
	aadp GetChild(int p0);
	bool IsLocked();
	void SetLocked(bool p0);
	int GetLevel();
	void SetLevel(int p0);
	yei GetStyleSheet();
	void SetStyleSheet(yei p0);
	void Clear();
	ynv GetTopBorder();
	void SetTopBorder(ynv p0);
	txq GetTextStyle();
	void SetTextStyle(txq p0);
	float GetLineSpacing();
	void SetLineSpacing(float p0);
	System.Drawing.PointF GetTextOffset();
	void SetTextOffset(System.Drawing.PointF p0);
	System.Drawing.PointF GetScale();
	void SetScale(System.Drawing.PointF p0);
	ypp GetBounds();
	void SetBounds(ypp p0);
	float GetWidth();
	void SetWidth(float p0);
	lxr GetHeightMode();
	void SetHeightMode(lxr p0);
	kfk GetWidthMode();
	void SetWidthMode(kfk p0);
	System.Drawing.PointF GetOrigin();
	bool HasFlags();
	void SetFlags(System.Collections.Specialized.BitVector32 p0);
	void SetOrigin(System.Drawing.PointF p0);
	pjs GetMatrix();
	void SetMatrix(pjs p0);
	nad GetClip();
	void SetClip(nad p0);
	mke GetHeader();
	void SetHeader(mke p0);
	mke GetFooter();
	void SetFooter(mke p0);
	mke GetContent();
	void SetContent(mke p0);
}
