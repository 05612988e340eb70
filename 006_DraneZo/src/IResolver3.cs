/*
 * COM-visible resolver that turns an IPropertyStore into a grs.
 */
#pragma warning disable

[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Basic)]
internal interface IResolver3
{
    grs Resolve(IPropertyStore store);
}
