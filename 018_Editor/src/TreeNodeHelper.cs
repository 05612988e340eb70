/*
 * Relates and compares TreeNode nodes using their parents, sibling indices and the path lists from
 * GetPath.
 */
using System;
using System.Collections.Generic;

internal static class TreeNodeHelper
{
	internal static TreeNode<T> CreateTree<T>()
	{
		return new TreeNode<T>();
	}

	internal static MatchResult GetRelation<T>(TreeNode<T> x, TreeNode<T> y)
	{
		if (x == null)
			throw new System.ArgumentNullException(StringResolver.Resolve(-1069195060));
		if (y == null)
			throw new System.ArgumentNullException(StringResolver.Resolve(-1069195047));
		if (ReferenceEquals(x, y))
			return MatchResult.Same;
		if (x.IsRoot() || y.IsRoot())
			return MatchResult.Unrelated;
		// Checks run in order: a root on either side gives Unrelated first, and a shared parent
		// wins over the path tests. Siblings at indices 2 and 3 are adjacent, while 2 and 4 are
		// plain siblings.
		if (x.GetParent() == y.GetParent()) {
			if (System.Math.Abs(x.GetIndex() - y.GetIndex()) == 1)
				return MatchResult.AdjacentSibling;
			return MatchResult.Sibling;
		}
		if (y.GetParent() == x)
			return MatchResult.Parent;
		if (x.GetParent() == y)
			return MatchResult.Child;
		// If y is on x's path, x lies below y and Descendant is returned. The reverse gives
		// Ancestor, and paths that share their first node are Related.
		List<TreeNode<T>> xa = x.GetPath(false, true);
		if (xa.Contains(y))
			return MatchResult.Descendant;
		List<TreeNode<T>> yl = y.GetPath(false, true);
		if (yl.Contains(x))
			return MatchResult.Ancestor;
		if (xa[0] == yl[0])
			return MatchResult.Related;
		return MatchResult.Unrelated;
	}

	internal static TreeNode<T> FindCommonAncestor<T>(TreeNode<T> x, TreeNode<T> y)
	{
		if (x == null)
			throw new System.ArgumentNullException(StringResolver.Resolve(-1069195050));
		if (y == null)
			throw new System.ArgumentNullException(StringResolver.Resolve(-1069195037));
		// When x equals y or they share a parent, that parent is returned, not x itself. Otherwise
		// both paths are walked from index 0 and the last matching node is kept, with null when
		// they differ at the start.
		if (x == y || x.GetParent() == y.GetParent())
			return x.GetParent();
		List<TreeNode<T>> xa = x.GetPath(true, true);
		List<TreeNode<T>> yl = y.GetPath(true, true);
		if (xa[0] != yl[0])
			return null;
		int min = System.Math.Min(xa.Count, yl.Count);
		TreeNode<T> ret = xa[0];
		for (int i = 1; i < min; i++) {
			if (xa[i] != yl[i])
				break;
			ret = xa[i];
		}
		return ret;
	}
}
