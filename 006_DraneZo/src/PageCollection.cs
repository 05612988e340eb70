/*
 * Keeps pages in a list and writes them in order to a new file; it also serves as its own
 * enumerator by storing one list enumerator that the IEnumerator members forward to.
 */
using System;
using System.IO;
using System.Collections;


internal sealed partial class PageCollection: CollectionBase, IEnumerator, IEnumerable
{
	
	
	
	public PageCollection(
		) : 
		base()
	{
		return;
	}
  #region METHODS
	internal int Add(Aspose.Rendering.GarmenixPage page)
	{
		return List.Add(page);
	}
	
	public void Save(string path)
	{
		// File.Create replaces any existing file at the path.
		using (Stream stream = File.Create(path))
		{
			WriteContext context = new WriteContext();
			NodeWriter writer = new NodeWriter(stream, context);
			for (int i = 0; i < Count; i++)
			{
				writer.acax(((Aspose.Rendering.GarmenixNode)this[i]));
			}
			// The no-argument call runs after every page and before the using block closes the
			// stream.
			writer.acax();
		}
	}
	
	void IEnumerator.Reset()
	{
		cvti.Reset();
	}
	
	bool IEnumerator.MoveNext()
	{
		return cvti.MoveNext();
	}
	
	IEnumerator IEnumerable.GetEnumerator()
	{
		// A new call replaces the stored enumerator, so iteration already in progress restarts.
		cvti = List.GetEnumerator();
		cvti.Reset();
		return cvti;
	}
  #endregion
  #region PROPERTIES
	[System.Runtime.CompilerServices.IndexerName("dsig")]
	public Aspose.Rendering.GarmenixPage this[int index]
	{
		get
		{
			return (Aspose.Rendering.GarmenixPage)List[index];
		}
		
		set
		{
			List[index] = value;
		}
	}
	
	Object IEnumerator.Current
	{
		get
		{
			return cvti.Current;
		}
	}
  #endregion
}
