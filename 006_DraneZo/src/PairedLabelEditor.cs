/*
 * Gives the node two ArrayLibrary objects as input and output. Each is built with the scope cast
 * to ScriptValue, which is null when the scope is not one.
 */
using System.Runtime.Versioning;

internal sealed class PairedLabelEditor : ValueBindingNode
{
	public PairedLabelEditor(IRenderContext3 context, VariableScope scope, string name)
		: base(context, scope, name)
	{
		ScriptValue scriptValue = scope as ScriptValue;
		SetInput(new ArrayLibrary(context, StringDecoder2.GetString(1580889783), scriptValue));
		SetOutput(new ArrayLibrary(context, StringDecoder2.GetString(1580888505), scriptValue));
	}
}
