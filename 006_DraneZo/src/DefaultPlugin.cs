internal sealed class DefaultPlugin : GraphicsObjectBase
{
    /// <summary>
    /// Intentionally empty: this object takes no attributes from its binding.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
    }

    public override System.Collections.Generic.IList<IBinaryData> CollectObjects()
    {
        System.Collections.Generic.List<IBinaryData> list = new System.Collections.Generic.List<IBinaryData>();
        // The order of this list is the order in which callers see the objects, and this instance
        // comes last.
        list.Add(new ScriptVisitor());
        list.Add(new OperatorSetProvider());
        list.Add(new SelectionCommand());
        list.Add(this);
        return list;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        System.Console.Out.WriteLine(StringDecoder2.GetString(1581195913));
        ((ITableModel)context).BeginRow();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        // The key and the serialized form share the same code, 191, and must stay in step.
        return ToHexString(191);
    }

    public override void WriteTo(CompactBinaryWriter writer)
    {
        writer.WriteByte(191);
    }
}
