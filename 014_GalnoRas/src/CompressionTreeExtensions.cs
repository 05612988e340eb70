/*
 * Builds a folder tree from a flat list of archive entries. Each entry name is split into path
 * segments, and the tree is walked from the root, adding one node per segment where it is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion.Contracts;

static class CompressionTreeExtensions
{
	public static CompressionNodeInfo ToCompressionTree(this IEnumerable<EntryRecord> entries)
	{
		CompressionNodeInfo root = new CompressionNodeInfo() { Name = ResourceStrings.dgc(1061117492), IsFile = false };

		foreach (var file in entries)
		{
			// Both separator characters split the name, and empty segments are dropped, so "a//b/"
			// and "a/b" reach the same node.
			var paths = file.GetName().Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
			var node = root;
			for (var i = 0; i < paths.Length; i++)
			{
				var name = paths[i];
				var isFile = i == paths.Length - 1;
				node = node.GetOrAddChild(name, isFile);
				// The size is set only on the last segment, and only when the node returned for it
				// is flagged as a file.
				if (isFile && node.IsFile)
					node.FileSize = file.GetSize();
			}
		}

		return root;
	}
}
