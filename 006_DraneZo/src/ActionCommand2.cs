/*
 * Exposes a parameterless Action as a callable script function object, whose Evaluate runs the
 * action and returns undefined.
 */
using System;

internal sealed class ActionCommand2 : BindingResult2
{
	private readonly Action onProcessAction;

	public ActionCommand2(Action onProcess, Context6 docMan) : base(docMan, docMan.GetRealm(), new InternedText(StringDecoder2.GetString(1580458527)), (Priority2)2, (ScriptValueType)4)
	{
		onProcessAction = onProcess;
		SetPrototype(docMan.GetRealm().GetIntrinsics().GetFunction().GetPrototypeObject());
	}

	public override ScriptValue2 Evaluate(ScriptValue2 thisValue, ScriptValue2[] arguments)
	{
		// The this value and the arguments are ignored, and any exception thrown by the action
		// propagates to the script caller.
		onProcessAction();
		return ScriptValue2.Create(GetEngine(), ScriptValue2.Undefined);
	}
}
