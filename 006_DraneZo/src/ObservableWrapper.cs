/// <summary>
/// Wraps an IDocumentNode5 so that reads go straight through to it and writes notify listeners.
/// Each getter returns the wrapped node's value. Each setter stores the value on the node first and
/// then calls RaiseChanged with a string from StringDecoder2 that is fixed for that member. SetFill
/// and Refresh forward without any notification. The node is held both by the WrapperCursor base
/// and in a typed field here: OnMoved re-syncs that field from the base, and Clone copies whatever
/// the base currently holds and wraps the copy in a new wrapper.
/// </summary>
internal sealed class ObservableWrapper : WrapperCursor, IDocumentNode5, ICloneableHandle, IRangeSetter, System.ICloneable, System.IDisposable {
	/// <summary>
	/// This typed reference is the target of every forwarded call. It must point at the same object
	/// as the base's inner, which OnMoved restores.
	/// </summary>
	private IDocumentNode5 node;
	public ObservableWrapper(IDocumentNode5 node) : base(node) {
		this.node = node;
	}

	/// <summary>
	/// SpecialName only marks these accessor-style methods for tools and does not change how the
	/// calls are forwarded.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsLocked() {
		return this.node.GetIsLocked();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void __nd5513d802c22797bcab0b9f8(bool value) {
		// The node is updated before the notification, so handlers that read back through this
		// wrapper already see the new value.
		this.node.__nd5513d802c22797bcab0b9f8(value);
		// No comparison with the old value is made, so setting the same value twice raises two
		// notifications.
		this.RaiseChanged(StringDecoder2.GetString(1581119268));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public IMatrix GetMatrix() {
		// Read-only through this wrapper: it offers no setter for the matrix.
		return this.node.GetMatrix();
	}
	[System.Runtime.CompilerServices.SpecialName]
	public RenderingIntent2 GetParent() {
		return this.node.GetParent();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetParent(RenderingIntent2 value) {
		this.node.SetParent(value);
		// Each setter passes its own constant to RaiseChanged, and listeners can tell which member
		// changed only by that string.
		this.RaiseChanged(StringDecoder2.GetString(1580222209));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public BlendMode2 GetStyle() {
		return this.node.GetStyle();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetStyle(BlendMode2 value) {
		this.node.SetStyle(value);
		// If the node's setter throws, RaiseChanged is not reached and no notification is sent.
		this.RaiseChanged(StringDecoder2.GetString(1581119286));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public double GetWeight() {
		return this.node.GetWeight();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void __n0b6dbecb517fedda4ea56b9c(double value) {
		// The setter has an odd name, but it follows the same forward-then-notify order as the
		// named setters.
		this.node.__n0b6dbecb517fedda4ea56b9c(value);
		this.RaiseChanged(StringDecoder2.GetString(1581119430));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public LineCapKind2 GetTextStyle() {
		return this.node.GetTextStyle();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void __n7f5feca6ff25b5cda0a6a277(LineCapKind2 value) {
		this.node.__n7f5feca6ff25b5cda0a6a277(value);
		this.RaiseChanged(StringDecoder2.GetString(1581119447));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public BrushInfo GetLineJoin() {
		return this.node.GetLineJoin();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetLineJoin(BrushInfo value) {
		this.node.SetLineJoin(value);
		this.RaiseChanged(StringDecoder2.GetString(1581119461));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public float[] GetDashArray() {
		// Returns whatever array the node returns, with no copy made here.
		return this.node.GetDashArray();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetDashArray(float[] value) {
		// Changing the array's contents after this call raises no notification, because only the
		// set call itself triggers RaiseChanged.
		this.node.SetDashArray(value);
		this.RaiseChanged(StringDecoder2.GetString(1581119482));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public float GetMargin() {
		return this.node.GetMargin();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void __nd1d1091d0beaa3fef1111f92(float value) {
		this.node.__nd1d1091d0beaa3fef1111f92(value);
		// Every member shares this pattern: one RaiseChanged call per set, after the node has
		// accepted the value.
		this.RaiseChanged(StringDecoder2.GetString(1581119360));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public float GetAlpha() {
		return this.node.GetAlpha();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetAlpha(float value) {
		this.node.SetAlpha(value);
		this.RaiseChanged(StringDecoder2.GetString(1581119378));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public float GetPadding() {
		return this.node.GetPadding();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetPadding(float value) {
		this.node.SetPadding(value);
		this.RaiseChanged(StringDecoder2.GetString(1581119394));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public float __ndab158b6da5104217f90d94f() {
		// This getter has an odd name and simply forwards to the node's method of the same name.
		return this.node.__ndab158b6da5104217f90d94f();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetSpacing(float value) {
		this.node.SetSpacing(value);
		this.RaiseChanged(StringDecoder2.GetString(1581119054));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public IRelativeLocation GetFill() {
		return this.node.GetFill();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetFill(IRelativeLocation value) {
		// Unlike every other setter here, no RaiseChanged follows, so listeners of this wrapper
		// are not told about fill changes.
		this.node.SetFill(value);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public IPathBuilder7 GetStroke() {
		return this.node.GetStroke();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetStroke(IPathBuilder7 value) {
		this.node.SetStroke(value);
		this.RaiseChanged(StringDecoder2.GetString(1581119063));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public IByteCursor __n7b378f1c02b248aeac4b9db9() {
		return this.node.__n7b378f1c02b248aeac4b9db9();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetStartCap(IByteCursor value) {
		this.node.SetStartCap(value);
		// The start and end caps notify separately, so setting both raises two notifications with
		// different strings.
		this.RaiseChanged(StringDecoder2.GetString(1581119100));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public IByteCursor GetEndCap() {
		return this.node.GetEndCap();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetEndCap(IByteCursor value) {
		this.node.SetEndCap(value);
		this.RaiseChanged(StringDecoder2.GetString(1581118984));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public IImageProcessor GetClipPath() {
		return this.node.GetClipPath();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void __n6caff88691ca8042c6169e4e(IImageProcessor value) {
		this.node.__n6caff88691ca8042c6169e4e(value);
		// The clip path setter has an odd name but still notifies, using its own string.
		this.RaiseChanged(StringDecoder2.GetString(1581118993));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public IImageProcessor GetMask() {
		return this.node.GetMask();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetMask(IImageProcessor value) {
		this.node.SetMask(value);
		this.RaiseChanged(StringDecoder2.GetString(1581119032));
	}
	[System.Runtime.CompilerServices.SpecialName]
	public IPaintEventArgs GetEffect() {
		return this.node.GetEffect();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetEffect(IPaintEventArgs value) {
		this.node.SetEffect(value);
		this.RaiseChanged(StringDecoder2.GetString(1580228758));
	}
	public void Refresh() {
		// Forwarded without a change notification.
		this.node.Refresh();
	}

	public override object Clone() {
		// Clones the object the base currently holds, not the cached field, and wraps the copy in
		// a new wrapper, so the copy never shares this instance. The cast throws if the inner
		// object's Clone returns something that is not an IDocumentNode5.
		return new ObservableWrapper((IDocumentNode5)GetInner().Clone());
	}

	internal override void OnMoved() {
		// Reloads the typed field from the base after the inner object changes, so later
		// forwarding reaches the current object and not the old one. The cast throws if the new
		// inner is not an IDocumentNode5.
		this.node = (IDocumentNode5)(object)this.GetInner();
	}
}
