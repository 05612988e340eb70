/*
 * Script-exposed string key-value storage with a length, lookup of a key by long index, getItem,
 * setItem, removeItem and clear.
 */
using System.Runtime.InteropServices;

namespace DraneZo
{
	[ComVisible(true)]
	[Scriptable]
	[DomName("Storage")]
	[Priority(PriorityLevel.High)]
	internal interface IStorage
	{
		/// <summary>
		/// The C# property is named Length3, but scripts see it under the DOM name length.
		/// </summary>
		[DomName("length")]
		long Length3
		{
			get;
		}

		[DomName("key")]
		string Key(long p0);

		[DomName("getItem")]
		string GetItem(string p0);

		[DomName("setItem")]
		void SetItem(string p0, string p1);

		[DomName("removeItem")]
		void RemoveItem(string p0);

		[DomName("clear")]
		void Clear();
	}
}
