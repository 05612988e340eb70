/*
 * Walks every page of the document, looks for a keyed collection of child entries on each page,
 * and reports each child's target collection to a callback together with the page number. Targets
 * that have their own children are walked recursively before the target itself is reported, so
 * descendants are reported first. A list of visited object numbers, started fresh for each page,
 * keeps an object from being reported twice on that page. A depth budget of 32 limits how far the
 * recursion goes.
 */
using System;
using System.Collections.Generic;
internal sealed class BookmarkWalker : IRecordWriter2
{
    private DraneZo.Document document;

    public BookmarkWalker(DraneZo.Document document) { this.document = document; }

    /// <summary>
    /// Pages are numbered from 1 through pageCount inclusive. Each page gets a new visited list, so
    /// an object reachable from two pages is reported once for each page.
    /// </summary>
    public void Write(IndexCallback callback) { int pageCount = document.coreDocument.GetPages().GetCount().ToInt(); for (int pageNumber = 1; pageNumber < pageCount + 1; pageNumber++) { WalkNode((INamedNodeCollection)document.coreDocument.GetPages().GetPage(pageNumber).GetEngineObject().ToDictionary(), new List<int>(), 0, callback, pageNumber, 32); } }

    public static void WalkNode(INamedNodeCollection node, List<int> visited, int parentNumber, IndexCallback callback, int pageNumber) { WalkNode(node, visited, parentNumber, callback, pageNumber, 32); }

    /// <summary>
    /// An object number joins visited only after its callback runs. A child whose number equals the
    /// parent's is skipped, which stops a direct self-reference. Any exception raised while
    /// handling one child is swallowed, and the walk moves on to the next key.
    /// </summary>
    private static void WalkNode(INamedNodeCollection node, List<int> visited, int parentNumber, IndexCallback callback, int pageNumber, int depth)
    {
        if (node == null || !node.Contains(StringTable5.Lookup(-845082739))) return;
        INamedNodeCollection children = node.Get(StringTable5.Lookup(-845082739)).AsCollection(); if (children == null) return;
        foreach (string key in children.Keys()) {
            try { Appearance child = children.Get(key).AsAppearance(); if (child == null) continue;
                if (!((INamedNodeCollection)child).Contains(StringTable5.Lookup(-845047438))) continue; int objectNumber = child.GetReference().GetObjectNumber();
                if (visited.Contains(objectNumber)) continue; if (parentNumber == objectNumber) continue; INamedNodeCollection target = ((INamedNodeCollection)child).Get(StringTable5.Lookup(-845047438)).AsCollection();
                // When depth is 0 the target is still reported but not descended into, so the tree
                // is cut off rather than dropped.
                if (target == null) continue; if (target.Contains(StringTable5.Lookup(-845082739)) && depth > 0)
                    WalkNode(target, visited, objectNumber, callback, pageNumber, depth - 1); callback.Invoke(target, pageNumber); visited.Add(objectNumber);
            } catch (Exception) { }
        }
    }
}
