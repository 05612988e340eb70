/// <summary>
/// Marker attribute with no data, allowed once per interface and inherited.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
internal sealed class InterfaceOnlyAttribute : System.Attribute
{
    public InterfaceOnlyAttribute()
    {;}
}
