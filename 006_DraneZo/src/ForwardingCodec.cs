/*
 * ForwardingCodec builds an inner ByteCodec2 through ObjectFactory8, either from a key stream or
 * from a hex key, and hands every ProcessBytes call to it unchanged. ValueBindingNode is a named
 * entity that reads its value by calling the input spec through the context's document type and
 * writes it by calling the output spec.
 */
using System;

class ForwardingCodec:ByteCodec2
{
    readonly ByteCodec2 inner;
    internal ForwardingCodec(ObjectKind3 keyStream)
    {
        inner = ObjectFactory8.Create(keyStream);
    }
    internal ForwardingCodec(string keyHex)
    {
        inner = ObjectFactory8.Create(keyHex);
    }
    public byte[] ProcessBytes(byte[] bytes, params object[] objects)
    {
        return inner.ProcessBytes(bytes, objects);
    }
}

[Serializable]
internal class ValueBindingNode : NamedEntity
{
    private IRenderContext3 context;
    private PropertySpec input;
    private PropertySpec output;

    public ValueBindingNode(IRenderContext3 role, VariableScope tagList, string tag) : base(tagList, tag)
    {
        context           = role;
        SetReadOnly(false);
    }

    public PropertySpec GetInput()
    {
        return input;
    }
    public void SetInput(PropertySpec value)
    {
        input=value;
    }
    public PropertySpec GetOutput()
    {
        return output;
    }
    public void SetOutput(PropertySpec value)
    {
        output=value;
    }

    public override bool IsValid()
    {
        // It always reports itself as not valid, whatever its specs hold.
        return false;
    }

    /// <summary>
    /// The clone shares the same context, owner and spec objects, and copies the read-only, hidden
    /// and locked flags.
    /// </summary>
    public override NamedEntity Clone()
    {
        var role = context;
        var tagList = GetOwner();
        var result = new ValueBindingNode(role, tagList, GetName());
        result.SetReadOnly(IsReadOnly());
        result.SetHidden(IsHidden());
        result.SetLocked(IsLocked());
        result.SetInput(GetInput());
        result.SetOutput(GetOutput());
        return result;
    }

    public override Operand GetValue(VariableScope tagList)
    {
        var dict = context.GetDocumentType();
        // The call's return is not used. The value is read afterwards with GetResult on the
        // document type.
        dict.Call(GetInput(), tagList, Operand.EmptyArray);
        return context.GetDocumentType().GetResult();
    }

    public override void SetValue(VariableScope tagList, Operand type)
    {
        // With no output spec the node acts as read-only and throws the context's read-only error.
        if (GetOutput() == null)
            throw new ErrorInfoException((Operand)context.GetErrorProvider().GetReadOnlyError());
        context.GetDocumentType().Call(GetOutput(), tagList, new Operand[] {type});
    }

    internal override ChangeKind CreateResult()
    {
        return ChangeKind.Changed;
    }
}
