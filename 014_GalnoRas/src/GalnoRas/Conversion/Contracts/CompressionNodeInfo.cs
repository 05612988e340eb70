namespace GalnoRas.Conversion.Contracts
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Represents file or folder from compression or disk image.
	/// </summary>
	public class CompressionNodeInfo
	{
		/// <summary>
		/// Children are keyed by name, so a second entry with the same name under one folder reuses
		/// the first node instead of adding a duplicate.
		/// </summary>
		private readonly Dictionary<string, CompressionNodeInfo> _children = new Dictionary<string, CompressionNodeInfo>();

		/// <summary>
		/// Gets name of the file or folder.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets a value indicating whether this is a file.
		/// </summary>
		public bool IsFile { get; set; }

		/// <summary>
		/// Gets the size of a file.
		/// </summary>
		public ulong FileSize { get; set; }

		/// <summary>
		/// Gets children, if this is an folder.
		/// </summary>
		public List<CompressionNodeInfo> Children => GetChildrenList();

		/// <summary>
		/// Returns the existing child when the name is already present; in that case the isFile
		/// argument is ignored and the first node's kind is kept.
		/// </summary>
		internal CompressionNodeInfo GetOrAddChild(string childName, bool isFile)
		{
			if (!_children.TryGetValue(childName, out var child))
			{
				child = new CompressionNodeInfo
				{
					Name = childName,
					IsFile = isFile,
				};
				_children[childName] = child;
			}

			return child;
		}

		/// <summary>
		/// Builds a new list on each call, so adding to the returned list never changes the tree;
		/// order follows the dictionary, not the archive.
		/// </summary>
		private List<CompressionNodeInfo> GetChildrenList()
		{
			return _children.Values.ToList();
		}
	}
}
