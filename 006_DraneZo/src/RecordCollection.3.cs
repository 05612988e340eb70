using System.Collections;
using System.IO;

/// <summary>
/// Maintains a collection of archive records that can be enumerated.
/// </summary>
/// 
/// <remarks>
/// This class maintains a list of records.  It can be enumerated in its current order.
/// </remarks>
internal sealed class RecordCollection :
	CollectionBase, IEnumerator, IEnumerable
{
	private IEnumerator m_enumerator;

	public RecordCollection()
	{
	}
	/// <summary>
	/// Add a record into the collection.
	/// </summary>
	/// <param name="record"></param>
	internal int AddRecord( ArchiveRecord record )
	{
		return List.Add( record );
	}

	#region IEnumerator
	IEnumerator IEnumerable.GetEnumerator()
	{
		// Each call replaces the shared enumerator, so starting a second enumeration restarts the
		// first one's position.
		m_enumerator = List.GetEnumerator();
		m_enumerator.Reset();
		return m_enumerator;
	}


	void IEnumerator.Reset()
	{
		// The IEnumerator members act on the enumerator from the last GetEnumerator call and fail
		// if none was made yet.
		m_enumerator.Reset();
	}
	bool IEnumerator.MoveNext()
	{
		return m_enumerator.MoveNext();
	}

	object IEnumerator.Current
	{ 
		get { return m_enumerator.Current; }
	}
	#endregion

	#region Indexer
	/// <summary>
	/// Returns the record at the specified index.
	/// </summary>
	public ArchiveRecord this[int index]
	{
		get { return (ArchiveRecord)List[index]; }
		set { List[index] = value; }
	}
	#endregion
	#region Serialization
	/// <summary>
	/// Writes every record in index order and then the trailer, so the trailer always closes the
	/// file; with an empty collection the file holds only the trailer. File.Create overwrites any
	/// existing file at the path.
	/// </summary>
	public void SaveToFile( string path )
	{
		using ( Stream s = File.Create( path ) )
		{
			WriterOptions options = new WriterOptions();
			BinaryRecordWriter fo = new BinaryRecordWriter( s, options );
			for (int i = 0; i < Count; ++i)
				fo.WriteRecord( this[i] );
			fo.WriteTrailer();
		}
	}
	#endregion
}
