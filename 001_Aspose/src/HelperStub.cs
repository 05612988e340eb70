/// <summary>
/// Declares an empty sealed class whose only member is a public constructor.
/// </summary>
internal sealed class HelperStub {
    public HelperStub() {}
}
