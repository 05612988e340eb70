internal sealed partial class OperatorRegistrations : BaseMemberBinder
{
    /// <summary>
    /// Binds these registrations to BinaryOperator values.
    /// </summary>
    static OperatorRegistrations()
    {
        TargetType = typeof(BinaryOperator);
    }

    /// <summary>
    /// Registers four looked-up names as readable and writable members.
    /// </summary>
    public override void RegisterOperators()
    {
        AddMember(StringTable.Lookup(-1427378713), Arity.ReadWrite);
        AddMember(StringTable.Lookup(-1427998425), Arity.ReadWrite);
        AddMember(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        AddMember(StringTable.Lookup(-1427998415), Arity.ReadWrite);
    }

    public override System.Type GetTargetType()
    {
        return TargetType;
    }

    /// <summary>
    /// Members are resolved against the root object binder's type, not against BinaryOperator.
    /// </summary>
    protected override System.Type GetOwnerType()
    {
        return RootObjectBinder.ObjectType;
    }
}
