/// <summary>
/// Registers with its owner after the base attach and unregisters after the base detach, so the
/// owner holds it only while it is attached; its type code is 77.
/// </summary>
internal sealed class BridgeNode : LinkTarget {

    internal override void Attach()
    {
        base.Attach();
        GetOwner().Register(this);
    }

    internal override void Detach()
    {
        base.Detach();
        GetOwner().Unregister(this);
    }

    public override string GetTypeName() => StringDecoder2.GetString(1580693594);

    public override int GetCode() => 77;
}
