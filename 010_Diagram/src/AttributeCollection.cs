/*
 * A plain list of PropertyEntry items with no members of its own.
 */
using Aspose.Diagram;
using System.Collections.Generic;

internal sealed class AttributeCollection : List<PropertyEntry> {
    public AttributeCollection() {
    }
}
