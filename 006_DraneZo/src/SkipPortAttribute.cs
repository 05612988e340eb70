/// <summary>
///  Provided for internal purposes only.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Constructor | System.AttributeTargets.Method | System.AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
[PortingNoteAttribute4("Autoporter attribute - not needed in java.")]
internal sealed class SkipPortAttribute : System.Attribute
{
    /// <summary>
    /// Set once from the constructor argument. The attribute may appear at most once on a
    /// constructor, method or property and is inherited by overriding members.
    /// </summary>
    public readonly bool Enabled;

    public SkipPortAttribute(bool value)
    {
        Enabled = value;
    }
}
