using System;

[Serializable]
internal sealed class IdentityTransformOperator : ComponentRegistry
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580396395);
    }

    public override bool Process(ExecutionContext context)
    {
        // Order is a, b, c, d, tx, ty, so 1 0 0 1 0 0 maps each point to itself.
        double[] identity = new double[] { 1d, 0d, 0d, 1d, 0d, 0d };
        context.Push((ProtocolMessage)new PayloadNode2(identity, context.GetAllocationMode()));
        return true;
    }
}
