/*
 * Node that enumerates string-keyed IDomElement pairs and also exposes entries, keys, style,
 * schema, and two parameterless methods that return another IDictionaryNode.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IDictionaryNode : IStyleMap, IDomElement, IObjectNode, IEnumerable<KeyValuePair<string, IDomElement>>, IEnumerable
{
    INamedItem GetEntries();

    IPropertyBag GetKeys2();

    IDictionaryNode Clone3();

    IDictionaryNode Copy();

    IDocumentNode3 GetStyle2();

    IRangeValues GetSchema();
}
