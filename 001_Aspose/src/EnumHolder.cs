/// <summary>
/// Holds an enum value under variant code 19, and a null value is replaced by the private
/// ModeKind.Value default.
/// </summary>
internal sealed class EnumHolder : VariantBase
{
    private System.Enum value;

    public EnumHolder()
        : base(19)
    {
    }

    public EnumHolder(System.Enum value)
        : this()
    {
        this.value = value ?? (System.Enum)EnumHolder.ModeKind.Value;
    }

    private enum ModeKind
    {
        Value
    }
}
