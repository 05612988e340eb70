/*
 * Writes SizedItem lists to disk in chunks of chunkSize items. Each chunk goes either to a zip
 * archive through ZipWriter or to plain serialized files, and file names carry page ranges unless
 * all output fits in one chunk. The static WriteAll overloads build an instance and split a ready
 * list. Refresh instead drains a QueuedPool, mirrors each item into a BoundedCache and writes
 * chunks as they fill. SetCollection and SetEntries must be called before Refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class ResultPager : ICollectionHolder<SizedItem>, IBufferPool<SizedItem>
{
	/// <summary>
	/// Counts Refresh calls admitted by TryEnter. It is volatile so that the unlocked first check
	/// sees other threads' increments.
	/// </summary>
	private volatile int enterCount;
	private object syncRoot = new object();

	private QueuedPool<SizedItem> pool = null;
	private BoundedCache<SizedItem> cache = null;

	private readonly string outputPath;
	private readonly bool splitPerItem = false;
	private readonly int chunkSize = int.MaxValue;
	private readonly string copyPath = null;
	private readonly bool plainFiles = false;

	public QueuedPool<SizedItem> GetCollection()
	{
		return pool;
	}

	public void SetCollection(QueuedPool<SizedItem> value)
	{
		pool = value;
	}

	public BoundedCache<SizedItem> GetEntries()
	{
		return cache;
	}

	public void SetEntries(BoundedCache<SizedItem> value)
	{
		cache = value;
	}

	public int Order()
	{
		return 1;
	}

	public void OnPageSaved(int value)
	{
	}

	public ResultPager(string a, bool b, string c)
	{
		outputPath = a;
		splitPerItem = b;
		copyPath = c;
	}

	public ResultPager(string a, bool b, int c, string d)
		: this(a, b, d)
	{
		chunkSize = c;
	}

	public ResultPager(string a, bool b, int c)
		: this(a, b, c, null)
	{
		plainFiles = true;
	}

	public void Refresh()
	{
		if (pool == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581224717));
		}
		if (cache == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581224749));
		}
		if (!TryEnter())
		{
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
			return;
		}
		try
		{
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
			List<SizedItem> list = new List<SizedItem>();
			int num = 1;
			bool flag = true;
			while (true)
			{
				// The loop stops on a -1 key or null value from the pool, when the cache reports
				// CanFlush before an item is added, or when it reports CanWrite after one is
				// written.
				KeyValuePair<int, SizedItem> keyValuePair = pool.TakeNext();
				if (keyValuePair.Key == -1 || keyValuePair.Value == null)
				{
					break;
				}
				if (cache.CanFlush())
				{
					break;
				}
				list.Add(keyValuePair.Value);
				TraceLog.WriteEntry(StringDecoder2.GetString(1580887453) + keyValuePair.Key, this);
				// A full chunk clears flag, so it and every later chunk get page-range names. For
				// example, chunkSize 3 and 7 items give pages 1-3, then 4-6, then 7-7 below.
				if (list.Count == chunkSize)
				{
					int pageNumStart = (num - 1) * chunkSize + 1;
					int pageNumEnd = num * chunkSize;
					flag = false;
					WriteChunk(pageNumStart, pageNumEnd, num, flag, list);
					list.Clear();
					TraceLog.WriteEntry(StringDecoder2.GetString(1580887472) + num + StringDecoder2.GetString(1580887111), this);
					num++;
				}
				cache.Write(new AnnotationId(keyValuePair.Key), keyValuePair.Value, null, null);
				if (cache.CanWrite())
				{
					break;
				}
			}
			// Leftover items form the last chunk, ending at start plus count minus one. If no full
			// chunk was written, flag is still true and the lone chunk goes straight to
			// outputPath.
			if (list.Count > 0)
			{
				int pageNumStart = (num - 1) * chunkSize + 1;
				int pageNumEnd = Math.Min(num * chunkSize, (num - 1) * chunkSize + list.Count);
				WriteChunk(pageNumStart, pageNumEnd, num, flag, list);
				list.Clear();
				TraceLog.WriteEntry(StringDecoder2.GetString(1580887472) + num + StringDecoder2.GetString(1580887111), this);
			}
		}
		catch (Exception e)
		{
			cache.OnError(e);
		}
		finally
		{
			cache.Close();
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
		}
	}

	/// <summary>
	/// Admits a caller while enterCount is at most Order(), which is 1. Counts 0 and 1 pass and are
	/// incremented, so two calls get in. Rechecking under the lock stops two threads from passing
	/// on a stale count, and an interrupt retries the lock.
	/// </summary>
	private bool TryEnter()
	{
		if (enterCount > Order())
		{
			return false;
		}
		while (true)
		{
			try
			{
				object obj = syncRoot;
				bool lockTaken = false;
				try
				{
					Monitor.Enter(obj, ref lockTaken);
					if (enterCount > Order())
					{
						return false;
					}
					enterCount++;
					return true;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(obj);
					}
				}
			}
			catch (ThreadInterruptedException)
			{
			}
		}
	}

	public static void WriteAll(IList<SizedItem> a, string b, bool c, string d)
	{
		WriteAll(a, b, c, int.MaxValue, d);
	}

	public static void WriteAll(IList<SizedItem> a, string b, bool c, int d, string e)
	{
		new ResultPager(b, c, d, e).WriteChunks(a);
	}

	public static void WriteAll(IList<SizedItem> a, string b, bool c)
	{
		WriteAll(a, b, c, int.MaxValue);
	}

	public static void WriteAll(IList<SizedItem> a, string b, bool c, int d)
	{
		new ResultPager(b, c, d).WriteChunks(a);
	}

	/// <summary>
	/// The do-while always passes at least one chunk to WriteChunk, even an empty one for an empty
	/// list. For 5 items and chunkSize 2 it writes pages 1-2, 3-4 and 5-5, stopping once the end
	/// page reaches the count.
	/// </summary>
	private void WriteChunks(IList<SizedItem> a)
	{
		int num = 1;
		int num2;
		int num3;
		do
		{
			num2 = (num - 1) * chunkSize + 1;
			num3 = Math.Min(num * chunkSize, a.Count);
			WriteChunk(num2, num3, num, a.Count <= chunkSize, new List<SizedItem>(a).GetRange(num2 - 1, num3 - num2 + 1));
			num++;
		}
		while (num3 < a.Count);
	}

	private void WriteChunk(int a, int b, int c, bool d, List<SizedItem> e)
	{
		if (plainFiles)
		{
			WriteFiles(a, b, d, e);
		}
		else
		{
			WriteArchive(a, b, c, d, e);
		}
	}

	private void WriteArchive(int a, int b, int c, bool d, List<SizedItem> e)
	{
		if (splitPerItem)
		{
			WriteArchivePerItem(a, b, d, e);
		}
		else
		{
			WriteArchiveCombined(a, b, c, d, e);
		}
	}

	/// <summary>
	/// Builds a path beside outputPath from its name without extension, two decoded separators
	/// around the first and last page, and the original extension.
	/// </summary>
	private string GetChunkPath(int a, int b)
	{
		return Path.GetDirectoryName(outputPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(outputPath) + StringDecoder2.GetString(1580711826) + a + StringDecoder2.GetString(1580698598) + b + Path.GetExtension(outputPath);
	}

	private void WriteArchivePerItem(int a, int b, bool c, List<SizedItem> d)
	{
		using FileStream stream = new FileStream(c ? outputPath : GetChunkPath(a, b), FileMode.Create);
		ZipWriter zipWriter = new ZipWriter(stream);
		for (int i = 0; i < d.Count; i++)
		{
			// Entry names use the overall page number a + i, so numbering continues across chunks.
			AddToArchive(zipWriter, GetEntryName(a + i), new SizedItem[1] { d[i] });
		}
		zipWriter.Finish();
	}

	private void WriteArchiveCombined(int a, int b, int c, bool d, List<SizedItem> e)
	{
		using FileStream stream = new FileStream(d ? outputPath : GetChunkPath(a, b), FileMode.Create);
		ZipWriter zipWriter = new ZipWriter(stream);
		AddToArchive(zipWriter, StringDecoder2.GetString(1580460022) + (d ? string.Empty : (StringDecoder2.GetString(1580711826) + c)) + StringDecoder2.GetString(1580323339), e.ToArray());
		zipWriter.Finish();
	}

	private void AddToArchive(ZipWriter archive, string id, SizedItem[] items)
	{
		Node5[] nodes = items;
		ElementNode6 root = new ElementNode6(nodes);
		Stream destStream = new MemoryStream();
		new StreamSerializer().Write(destStream, root, true);
		if (!string.IsNullOrEmpty(copyPath))
		{
			// Rewinds after serialization so the copy reads all the bytes. FileMode.Create
			// replaces copyPath on each call, so it holds the last entry serialized.
			destStream.Position = 0L;
			using Stream destinationStream = File.Open(Environment2.NormalizeSeparators(copyPath), FileMode.Create);
			UtilityHelpers.CopyStream(destStream, destinationStream);
		}
		// Rewinds again because the copy above leaves the position at the end.
		destStream.Position = 0L;
		archive.AddEntry(id, destStream);
	}

	private static string GetEntryName(int a)
	{
		string format = StringDecoder2.GetString(1580887143);
		int pageIndex = a;
		return StringDecoder2.GetString(1580887123) + string.Format(format, pageIndex) + StringDecoder2.GetString(1580323339);
	}

	private void WriteFiles(int a, int b, bool c, List<SizedItem> d)
	{
		if (splitPerItem)
		{
			WriteFilePerItem(a, b, d);
		}
		else
		{
			WriteCombinedFile(a, b, c, d);
		}
	}

	private void WriteFilePerItem(int a, int b, List<SizedItem> c)
	{
		for (int i = 0; i < c.Count; i++)
		{
			// Per-item names carry only the page number, even when there is a single chunk.
			string file = Path.GetDirectoryName(outputPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(outputPath) + StringDecoder2.GetString(1580711826) + (a + i) + Path.GetExtension(outputPath);
			SizedItem[] items = new SizedItem[1] { c[i] };
			WriteFile(file, items);
		}
	}

	private void WriteCombinedFile(int a, int b, bool c, List<SizedItem> d)
	{
		string file = c ? outputPath : GetChunkPath(a, b);
		WriteFile(file, d.ToArray());
	}

	private void WriteFile(string path, SizedItem[] items)
	{
		Node5[] nodes = items;
		ElementNode6 root = new ElementNode6(nodes);
		using Stream destStream = File.Open(Environment2.NormalizeSeparators(path), FileMode.Create);
		new StreamSerializer().Write(destStream, root, true);
	}
}
