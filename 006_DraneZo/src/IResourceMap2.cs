/*
 * PDF resource dictionary view with one graph per resource category, such as fonts, XObjects,
 * patterns, shadings and annotations, and Remove to drop an entry by key.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IResourceMap2 : IPdfDictionary, IPage, IContentNode2, IEnumerable<KeyValuePair<string, IPage>>, IEnumerable
{
    INodeGraph Fonts();
    INodeGraph XObjects();
    INodeGraph Patterns();
    INodeGraph ExtGStates();
    INodeGraph ColorSpaces();
    INodeGraph Shadings();
    INodeGraph Properties();
    INodeGraph Annotations();
    INodeGraph Procsets();
    INodeGraph Halftones();
    void Remove(string key);
}
