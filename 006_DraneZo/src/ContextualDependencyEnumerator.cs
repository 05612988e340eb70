/*
 * Adds one extra hun dependency, given to the constructor, to the pe collection taken from the jsa
 * context before calling the base enumeration.
 */
using System.Collections.Generic;

internal sealed partial class ContextualDependencyEnumerator : rs
{

    public ContextualDependencyEnumerator(jsp xpsDocument, hun definition) : base(xpsDocument)
    {
        this.extraDependency = definition;
    }

    public override IEnumerable<ado> __n1aabde95a2a3027f35da0fce(euj scale, jsp currentXpsDocument)
    {
        pe dependencies = ((jsa)this.__n25557a92c26ddfd44f5a0fe2().Context).__nf84b30149c6255733ccf01a9<nlm>().__n3217527c876d2bcbd94c389a();
        // The entry is added first; the base method's result is then returned unchanged.
        dependencies.Add(this.extraDependency);
        return base.__n1aabde95a2a3027f35da0fce(scale, currentXpsDocument);
    }
}
