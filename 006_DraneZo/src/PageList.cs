/*
 * Holds GarmenixPage objects in a CollectionBase and writes them all to one file through a
 * PageWriter. It also acts as its own IEnumerator over an enumerator kept in a field.
 */
using System.Collections;
using System.IO;

internal sealed class PageList : CollectionBase, IEnumerator, IEnumerable
{
	private IEnumerator enumerator;

	public PageList()
		: base()
	{
	}

	internal int AddPage(Aspose.Rendering.Aspose.Foundation6030546.GarmenixPage garmenixPage)
	{
		return List.Add(garmenixPage);
	}

	public void SaveToFile(string fileName)
	{
		using (Stream stream = File.Create(fileName))
		{
			WriterOptions writeXmlSettings = new WriterOptions();
			PageWriter xmlWriter = new PageWriter(stream, writeXmlSettings);
			for (int i = 0; i < Count; i++)
			{
				// Each page is passed to cxeb in index order, then the parameterless cxeb runs
				// once, while the stream is still open.
				xmlWriter.cxeb(this[i]);
			}
			xmlWriter.cxeb();
		}
	}

	void IEnumerator.Reset()
	{
		enumerator.Reset();
	}

	bool IEnumerator.MoveNext()
	{
		return enumerator.MoveNext();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		// The enumerator is stored so the explicit IEnumerator members can delegate to it; until
		// this has been called the field is null and Reset, MoveNext or Current throw
		// NullReferenceException.
		enumerator = List.GetEnumerator();
		enumerator.Reset();
		return enumerator;
	}

	public Aspose.Rendering.Aspose.Foundation6030546.GarmenixPage this[int index]
	{
		get
		{
			return (Aspose.Rendering.Aspose.Foundation6030546.GarmenixPage)List[index];
		}
		set
		{
			List[index] = value;
		}
	}

	object IEnumerator.Current
	{
		get
		{
			return enumerator.Current;
		}
	}
}
