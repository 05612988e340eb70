using System;

internal sealed class ValueBridge : BridgeBase {
	static ValueBridge() {
		// Sets the shared valueType field once, when the type is first used, before any instance's
		// GetValueType can read it.
		valueType = typeof(ValueHolder);
	}
	public override void RegisterFlags() {
		// Registers seven members, each with both prefix and suffix flags; each name comes from
		// TextLookup by its numeric key.
		RegisterMember(TextLookup.GetText(- 1129131131), AccessFlag.HasPrefix | AccessFlag.HasSuffix);
		RegisterMember(TextLookup.GetText(- 1129870613), AccessFlag.HasPrefix | AccessFlag.HasSuffix);
		RegisterMember(TextLookup.GetText(- 1130152119), AccessFlag.HasPrefix | AccessFlag.HasSuffix);
		RegisterMember(TextLookup.GetText(- 1129858294), AccessFlag.HasPrefix | AccessFlag.HasSuffix);
		RegisterMember(TextLookup.GetText(- 1129409053), AccessFlag.HasPrefix | AccessFlag.HasSuffix);
		RegisterMember(TextLookup.GetText(- 1129927905), AccessFlag.HasPrefix | AccessFlag.HasSuffix);
		RegisterMember(TextLookup.GetText(- 1129414533), AccessFlag.HasPrefix | AccessFlag.HasSuffix);
	}
	public override Type GetValueType() {
		return valueType;
	}
	protected override Type GetBackingType() {
		return TypeRegistry.DefaultType;
	}
	/// <summary>
	/// Handles two names itself: one returns the holder's wrapped value, the other stores the first
	/// argument's string form; any other name goes to the base class.
	/// </summary>
	protected override DynamicValue DispatchCall(string name, DynamicValue target, DynamicValue[] args) {
		// The cast throws InvalidCastException if the target does not hold a ValueHolder.
		ValueHolder holder = (ValueHolder) target.GetTarget();
		if (name == TextLookup.GetText(- 1129131115)) {
			return Wrap(holder.GetValue());
		}
		else if (name == TextLookup.GetText(- 1129131079)) {
			// Needs at least one argument; an empty args array throws IndexOutOfRangeException.
			holder.SetValue(args[0].ToString());
			return VoidResult();
		}
		return base.DispatchCall(name, target, args);
	}
}
