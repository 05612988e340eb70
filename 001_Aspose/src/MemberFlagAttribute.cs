/// <summary>
/// Carries no data. It may be applied once to a constructor, method, property or field, and derived
/// members inherit it.
/// </summary>
[global::System.AttributeUsage(
    global::System.AttributeTargets.Constructor | 
    global::System.AttributeTargets.Method | 
    global::System.AttributeTargets.Property | 
    global::System.AttributeTargets.Field,
    AllowMultiple = false,
    Inherited = true)]
internal sealed class MemberFlagAttribute : global::System.Attribute
{
    public MemberFlagAttribute() { }
}
