/*
 * Looks up one NamedReference5 by namespace and name, or lists all of them.
 */
using System.Collections.Generic;

internal interface IAttributeSource
{
    NamedReference5 GetAttribute(string namespaceUri, string name);

    System.Collections.Generic.IList<NamedReference5> GetAttributes();
}
