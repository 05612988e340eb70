using System;
using System.Collections.Generic;

/// <summary>
/// Accepts nodes whose names contain one of the given names.
/// </summary>
internal sealed class NameListFilter : FilterMatch
{
    private readonly List<string> _extNss;
    public NameListFilter(List<string> extNss)
    {
        _extNss = extNss;
    }
    /// <summary>
    /// Matches on a substring of the model data path, not on equality. An empty list matches
    /// nothing.
    /// </summary>
    public override bool Matches(IRenderContext3 treeNode)
    {
        foreach (string ns in _extNss)
        {
            if (treeNode.GetModelDataPath().Contains(ns))
            {
                return true;
            }
        }
        return false;
    }
}
