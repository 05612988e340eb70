internal sealed partial class MethodDispatcher : AttributeBinderBase {

	/// <summary>
	/// Registers four attribute names with default flags for ScriptObject3 targets.
	/// </summary>
	public override void RegisterAttributes() {
		RegisterAttribute(ResourceStrings.GetString(990261335), AttributeFlags.Default);
		RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.Default);
		RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.Default);
		RegisterAttribute(ResourceStrings.GetString(990425675), AttributeFlags.Default);
	}

	public override System.Type ElementType() {
		return elementType;
	}

	protected override System.Type BaseType() {
		return ElementSupport.DefaultBaseType;
	}

	/// <summary>
	/// Matches the method name against fixed resource strings. Getter names return the wrapped
	/// result at once. Setter names store arguments[0].ToString(), which needs at least one
	/// argument, and then fall through to the base call.
	/// </summary>
	protected override AttributeNode InvokeMethod(string name, AttributeNode target, AttributeNode[] arguments) {
		// The cast throws InvalidCastException if the target does not hold a ScriptObject3.
		ScriptObject3 scriptObject = (ScriptObject3)target.GetTarget();
		if (name == ResourceStrings.GetString(990261319)) {
			return WrapResult(scriptObject.GetFirst());
		} else if (name == ResourceStrings.GetString(990261427)) {
			scriptObject.SetFirst(arguments[0].ToString());
		} else if (name == ResourceStrings.GetString(990261423)) {
			return WrapResult(scriptObject.GetSecond());
		} else if (name == ResourceStrings.GetString(990261405)) {
			scriptObject.SetSecond(arguments[0].ToString());
		} else if (name == ResourceStrings.GetString(990261379)) {
			return WrapResult(scriptObject.GetThird());
		} else if (name == ResourceStrings.GetString(990261501)) {
			scriptObject.SetThird(arguments[0].ToString());
		} else if (name == ResourceStrings.GetString(990857278)) {
			return WrapResult(scriptObject.GetFirst());
		} else if (name == ResourceStrings.GetString(990857262)) {
			scriptObject.SetFirst(arguments[0].ToString());
		} else {
			// Any name not listed here throws LookupException before base.InvokeMethod is reached.
			throw new LookupException(ResourceStrings.GetString(990261487));
		}
		return base.InvokeMethod(name, target, arguments);
	}

	/// <summary>
	/// Sets elementType once, so ElementType reports typeof(ScriptObject3).
	/// </summary>
	static MethodDispatcher() {
		elementType = typeof(ScriptObject3);
	}
}
