/*
 * Dictionary-like node enumerable as name-to-node pairs, exposing values, priorities, names and
 * origins, with Clone2 and Normalize each returning a declaration.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IStyleDeclaration : IObjectDictionary, IDocumentNode2, IDocumentNode, IEnumerable<KeyValuePair<string, IDocumentNode2>>, IEnumerable
{
    INamedValue GetValues();
    IChildNodeMap GetPriorities();
    IStyleDeclaration Clone2();
    IStyleDeclaration Normalize();
    IStyledElement GetNames();
    INumericRange GetOrigins();
}
