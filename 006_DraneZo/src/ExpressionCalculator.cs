/*
 * Builds a script function object named by the decoded typeName. The constructor records the
 * parent prototype and creates an ArrayAccessMembers bound to this instance. It then stores two
 * ValueDescriptors, one holding 0 and one holding that node.
 */
using System.Text;

internal sealed class ExpressionCalculator : FunctionBase2
{
	private static readonly InternedText typeName;

	private ArrayAccessMembers currentNode;

	internal ExpressionCalculator(Context6 doc, ContextState baseObj, FunctionPrototype parent, ObjectPrototype prototype)
		: base(doc, baseObj, ExpressionCalculator.typeName)
	{
		this.fkmh = parent;
		// The node must be set before esxm is built, because esxm reads it back through
		// GetCurrentNode.
		this.SetCurrentNode(new ArrayAccessMembers(doc, baseObj, this, prototype));
		this.esxn = new ValueDescriptor((ScriptValue2)0, (BindingFlags2)16);
		this.esxm = new ValueDescriptor((ScriptValue2)this.GetCurrentNode(), (BindingFlags2)42);
	}

	internal ArrayAccessMembers GetCurrentNode()
	{
		return currentNode;
	}
	private void SetCurrentNode(ArrayAccessMembers value)
	{
		currentNode = value;
	}

	static ExpressionCalculator()
	{
		ExpressionCalculator.typeName = new InternedText(StringDecoder2.GetString(1579485617));
	}
}
