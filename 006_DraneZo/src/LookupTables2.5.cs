/*
 * Static pair of readonly dictionaries that map names to TreeNode and TreeNode back to names.
 */
using System.Collections.Generic;

internal static class LookupTables2
{
	private static readonly IDictionary<string, TreeNode> byName;

	private static readonly IDictionary<TreeNode, string> byNode;
}
