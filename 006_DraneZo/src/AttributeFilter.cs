/*
 * COM-visible abstract filter whose subclasses decide whether an attribute source matches.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Standards)]
internal abstract class AttributeFilter
{
    public abstract bool Matches(IAttributeSource source);
}
