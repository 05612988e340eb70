/*
 * Wraps a fixed object as an expression node; it reports the value's runtime type, or object for
 * null, the Constant category, and sends visitors to VisitConstant.
 */
using global::System;
internal sealed class ConstantNode : Expression2 {
	private object value;
	internal ConstantNode(object value) {
		SetValue(value);
	}
	public override Type GetWrappedType() {
		return GetValue() == null ? typeof(object) : GetValue().GetType();
	}
	public override MemberCategory GetAccessKind() {
		return MemberCategory.Constant;
	}
	internal object GetValue() {
		return value;
	}
	private void SetValue(object value) {
		this.value = value;
	}
	protected internal override void Accept(NodeVisitor4 visitor) {
		visitor.VisitConstant(this);
	}
}
