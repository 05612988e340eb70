/// <summary>
/// Maps one named property onto the bwrj field of hiv: RegisterMembers declares it, and
/// InvokeMember answers a get through dkpt and a set by storing the string form of the first
/// argument.
/// </summary>
internal sealed class MemberAccessor : BaseColorMap {
    private static readonly System.Type s_targetType;

    static MemberAccessor() => s_targetType = typeof(hiv);

    public override void RegisterMembers() => fplc(StringTable.foup(620724619), BindingKind.Property);

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType() => s_targetType;

    protected override Attribute InvokeMember(string name, Attribute instance, Attribute[] arguments) {
        // The wrapped hiv is taken out of the given instance before either name is matched.
        hiv target = (hiv)instance.__ncbeaa896b9e9f4f17c068c5e();
        if (name == StringTable.foup(620724635)) {
            return dkpt(target.bwrj);
        }
        if (name == StringTable.foup(620724591)) {
            // After the assignment, control goes on to the base call, and the base result is
            // returned.
            target.bwrj = arguments[0].ToString();
        }
        return base.InvokeMember(name, instance, arguments);
    }
}
