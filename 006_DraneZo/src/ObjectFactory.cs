/// <summary>
/// Exposes a single dynamic member identified by DisplayNameMemberId, whose value combines two
/// decoded strings; GetFlags returns a binding to this object for that id, Invoke returns
/// GetDisplayName for it, and every other id falls through to DynamicMemberBase.
/// </summary>
internal sealed class ObjectFactory : DynamicMemberBase {
    private const int DisplayNameMemberId = 589990625;

    public ObjectFactory() {
        Initialize(this);
    }

    protected static void Initialize(ObjectFactory factory) {
    }

    public string GetDisplayName() {
        return StringOps.Combine(StringDecoder2.DecodeString(1579398407), StringDecoder2.DecodeString(1579411830));
    }

    public override object GetFlags(string name, int id, bool optionA, bool optionB, bool optionC) {
        if (id == DisplayNameMemberId) {
            return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579400993), DisplayNameMemberId);
        }

        return base.GetFlags(name, id, optionA, optionB, optionC);
    }

    public override object Invoke(string name, int id, object[] arguments) {
        // Dispatch uses the id alone; name and arguments are not consulted for this member.
        if (id == DisplayNameMemberId) {
            return GetDisplayName();
        }

        return base.Invoke(name, id, arguments);
    }
}
