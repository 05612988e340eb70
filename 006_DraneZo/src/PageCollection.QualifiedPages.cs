/*
 * Stores pages in the list inherited from CollectionBase and writes them to a file. SaveToFile
 * creates or overwrites the file, hands each page to the writer in index order, then calls the
 * parameterless czav once. Enumeration shares one stored enumerator, so GetEnumerator must run
 * before MoveNext or Current, and each call replaces any enumeration in progress.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.CompilerServices;

sealed partial class PageCollection : System.Collections.CollectionBase, System.Collections.IEnumerator, System.Collections.IEnumerable
{
	internal int  AddPage( Aspose.Rendering.Aspose.Foundation6030495.GarmenixPage page)
	{
		// Returns the index at which the page was stored.
		return List.Add( page);
	}

	public void SaveToFile( String path)
	{
		using (System.IO.Stream stream = System.IO.File.Create(path))
		{
			qzp settings = new qzp();
			rpy writer = new rpy(stream, settings);
			for (int i=0;i<Count;i++) 
			 writer.czav( (Aspose.Rendering.Aspose.Foundation6030495.GarmenixNode)this[i]);
			 // Runs once after the loop, even when the collection is empty.
			 writer.czav();
		}
	}

	#region IEnumerator implementation

		void System.Collections.IEnumerator.Reset()
		{
			bvkc.Reset();
		}

		bool System.Collections.IEnumerator.MoveNext()
		{
			return (bvkc.MoveNext());
		}

		IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			bvkc = List.GetEnumerator();
			bvkc.Reset();
			return bvkc;
		}

		[IndexerName("indexer")]
		public Aspose.Rendering.Aspose.Foundation6030495.GarmenixPage this[int index]
		{
			get
			{
				return (Aspose.Rendering.Aspose.Foundation6030495.GarmenixPage)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			get
			{
				return bvkc.Current;
			}
		}
	#endregion
}
