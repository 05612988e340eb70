/*
 * Binds a ProcessingInstruction into the script layer under names from StringTable. Its target,
 * node name and node type are read-only properties, and its data is the only property scripts can
 * write. Each getter wraps the node's value with CreateValue.
 */
using System;
using System.Text;

internal sealed class MessageEventBinding : BindingBase<ProcessingInstruction>
{
    public override string PropertyName()
    {
        return StringTable.GetString(-74616825);
    }
    public override string ObjectName()
    {
        return StringTable.GetString(-74797221);
    }
    protected override void RegisterMembers(BindingContext<ProcessingInstruction>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.GetString(-74626393), ValueKind.ReadOnly, new Func<ProcessingInstruction, BindingValue>(GetTarget), (Action<ProcessingInstruction, BindingValue>)null);
        builder.AddProperty(StringTable.GetString(-74899496), ValueKind.ReadWrite, new Func<ProcessingInstruction, BindingValue>(GetData), new Action<ProcessingInstruction, BindingValue>(SetData));
        builder.AddProperty(StringTable.GetString(-74797419), ValueKind.ReadOnly, new Func<ProcessingInstruction, BindingValue>(GetNodeName), (Action<ProcessingInstruction, BindingValue>)null);
        builder.AddProperty(StringTable.GetString(-74797372), ValueKind.ReadOnly, new Func<ProcessingInstruction, BindingValue>(GetNodeType), (Action<ProcessingInstruction, BindingValue>)null);
    }
    private BindingValue GetTarget(ProcessingInstruction node)
    {
        return CreateValue(node.Target);
    }
    private BindingValue GetData(ProcessingInstruction node)
    {
        return CreateValue(node.Data);
    }
    private void SetData(ProcessingInstruction node, BindingValue value)
    {
        // Convert.ChangeType turns a number such as 5 into "5" and leaves null as null; a value
        // that is not IConvertible throws InvalidCastException.
        node.Data = (string)Convert.ChangeType(value.ToObject(), typeof(string));
    }
    private BindingValue GetNodeName(ProcessingInstruction node)
    {
        return CreateValue(node.NodeName);
    }
    private BindingValue GetNodeType(ProcessingInstruction node)
    {
        // NodeType is boxed so that CreateValue receives it as an object.
        return CreateValue((object)node.NodeType);
    }
}
