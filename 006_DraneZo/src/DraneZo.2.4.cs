/*
 * Defines several unrelated internal types. MetricsCounter keeps running totals; most of its
 * members hand their arguments to ResourceLoader3 by key, but GetLong and GetDecimal read and
 * reset totals directly under locks. CoverageTable reads a start code and a run of ids, then maps
 * codes inside that range to ids. XpsLoader opens a stream, parses pages either in one pass or
 * through a batcher stored on the Document, and writes pages back out. StringBuilderPool lends
 * builders that go back to a shared pool on Dispose. PropertyWriter copies renderer settings into
 * a resource context.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using DraneZo;

/// <summary>
/// Instances come only through CreateInstance because the constructor is private; every accessor
/// except GetLong and GetDecimal hands an object array to ResourceLoader3, with the instance as
/// element zero and the arguments after it.
/// </summary>
internal sealed class MetricsCounter : CounterBase
{
	private static readonly CounterBase sharedInstance;

	private decimal[] decimalTotals;

	private ValueBox<long> longTotal;

	/// <summary>
	/// Guards longTotal in GetLong, so a read and its reset happen as one step.
	/// </summary>
	private readonly object longLock;

	/// <summary>
	/// Guards decimalTotals in GetDecimal, so a read and its reset happen as one step.
	/// </summary>
	private readonly object decimalLock;

	private ValueBox<long> pendingTotal;

	private readonly object pendingLock;

	[DecimalConstant(0, 0, 0u, 0u, 100u)]
	private static readonly ScaleType scale;

	private ValueBox<long> firstValue;

	private ValueBox<long> lastValue;

	private ValueBox<int> intValues;

	private object firstLock;

	private object lastLock;

	private ValueBox<long> sizeTotal;

	private object sizeLock;

	private ValueBox<long> countTotal;

	private object countLock;

	private MetricsCounter()
	{
		// The six fields must be filled before Initialize runs, since that call receives this
		// instance with them already set.
		InitializeFields(ref decimalTotals, ref longTotal, ref longLock, ref decimalLock, ref pendingTotal, ref pendingLock);
		Initialize();
	}

	static MetricsCounter()
	{
		// Runs once, before the first use of the type, with no arguments.
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "NJNOQMMm99", null);
	}

	public static CounterBase CreateInstance()
	{
		// The returned object is cast to CounterBase; if the call returns some other type, this
		// throws InvalidCastException.
		return (CounterBase)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "a,#\\6MMm99", null);
	}

	/// <summary>
	/// Getters are public and setters private, so outside code can read these values but cannot
	/// replace them.
	/// </summary>
	[SpecialName]
	public long[] GetTotals()
	{
		object[] array = new object[1] { this };
		return (long[])ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ")2O62MMm99", array);
	}

	private void SetTotals(long[] a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "_ha82MMm9;", array);
	}

	[SpecialName]
	public long[] GetPeaks()
	{
		object[] array = new object[1] { this };
		return (long[])ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "N/3FPMMm9<", array);
	}

	private void SetPeaks(long[] a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), ",`%D=MMm9;", array);
	}

	[SpecialName]
	public int[] GetInts()
	{
		object[] array = new object[1] { this };
		return (int[])ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ".#<hAMMm9M", array);
	}

	private void SetInts(int[] a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "WJHLmMMm9P", array);
	}

	[SpecialName]
	public object GetState()
	{
		object[] array = new object[1] { this };
		return ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "$AaY#MMm9P", array);
	}

	private void SetState(object a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "1Ph!LMMm;+", array);
	}

	[SpecialName]
	public object GetTag()
	{
		object[] array = new object[1] { this };
		return ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ".Ys%CMMm;,", array);
	}

	private void SetTag(object a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "Lkq\"LMMm;.", array);
	}

	[SpecialName]
	public long[] GetCounts()
	{
		object[] array = new object[1] { this };
		return (long[])ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "j+rYRMMm9<", array);
	}

	private void SetCounts(long[] a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "M27+MMMm9N", array);
	}

	[SpecialName]
	public object GetFirst()
	{
		object[] array = new object[1] { this };
		return ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "M27+MMMm;+", array);
	}

	private void SetFirst(object a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "_2+&0MMm;.", array);
	}

	[SpecialName]
	public long[] GetSizes()
	{
		object[] array = new object[1] { this };
		return (long[])ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ">)8,sMMm9<", array);
	}

	private void SetSizes(long[] a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "lA1CYMMm9N", array);
	}

	[SpecialName]
	public object GetLast()
	{
		object[] array = new object[1] { this };
		return ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "m\"gU[MMm;+", array);
	}

	private void SetLast(object a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "*f,c7MMm;.", array);
	}

	private long GetOrigin()
	{
		object[] array = new object[1] { this };
		return (long)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "]SMN+MMm;0", array);
	}

	private void SetOrigin(long a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "Eeo[6MMm;0", array);
	}

	public void SetDecimal(decimal a)
	{
		object[] array = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "Eeo[6MMm;/", array);
	}

	public void SetLong(long a)
	{
		object[] o = new object[2] { this, a };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "3J`WRMMm;/", o);
	}

	public void SetLong(long a, bool b)
	{
		object[] array = new object[3] { this, a, b };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "*f,c7MMm;2", array);
	}

	public void SetDecimal(decimal a, bool b)
	{
		object[] array = new object[3] { this, a, b };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "CP[q/MMm;D", array);
	}

	/// <summary>
	/// Reads the first decimal total and zeroes it in one locked step, so each amount is returned
	/// once. For example, if the total is 12.5, one call returns 12.5 and the next returns 0 unless
	/// something has added to it in between.
	/// </summary>
	public decimal GetDecimal()
	{
		decimal result = default(decimal);
		object obj = decimalLock;
		bool lockTaken = false;
		try
		{
			// The ref form of Monitor.Enter sets lockTaken only once the lock is held, so the
			// finally block releases it only when it was really taken.
			Monitor.Enter(obj, ref lockTaken);
			result = decimalTotals[0];
			decimalTotals[0] = default(decimal);
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(obj);
			}
		}
		return result;
	}

	/// <summary>
	/// Same read-and-reset as GetDecimal, but for the long total, using the lock statement: a total
	/// of 7 gives 7, then 0.
	/// </summary>
	public long GetLong()
	{
		lock (longLock)
		{
			long result = longTotal.addr()[0];
			longTotal.addr()[0] = 0L;
			return result;
		}
	}

	/// <summary>
	/// The refs are boxed into an array because the call works on object arrays.
	/// </summary>
	private static void InitializeFields(ref decimal[] a, ref ValueBox<long> b, ref object c, ref object d, ref ValueBox<long> e, ref object f)
	{
		object[] array = new object[6] { a, b, c, d, e, f };
		try
		{
			ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "c%q=<MMm95", array);
		}
		finally
		{
			// The copy back runs in finally, so whatever the call has put into the array reaches
			// the caller's fields even if the call throws.
			a = (decimal[])array[0];
			b = (ValueBox<long>)array[1];
			c = array[2];
			d = array[3];
			e = (ValueBox<long>)array[4];
			f = array[5];
		}
	}

	private void Initialize()
	{
		object[] array = new object[1] { this };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), ".u9.DMMm98", array);
	}
}
internal class StyleTemplate : StyleBase
{
	[SpecialName]
	protected override RenderState CreateRenderState()
	{
		return new ChartStyle();
	}

	protected override void ResetStyle()
	{
	}

	internal void ApplyStyle(int a, float b, System.Drawing.Color c, System.Drawing.Color d)
	{
		// Sets four values on the current render state, which this method treats as a ChartStyle;
		// CreateRenderState returns that type.
		ChartStyle chartStyle = (ChartStyle)frly();
		chartStyle.dvib(c);
		chartStyle.dhgi(a);
		chartStyle.dhgl(b);
		chartStyle.dhgk(d);
	}

	protected override void Finish()
	{
	}

	/// <summary>
	/// Subtracts the start value a from the current reading and logs the result before returning
	/// it. For example, a reading of 1500 with a = 1200 logs and returns 300.
	/// </summary>
	internal long ElapsedSince(long a)
	{
		long num = afpg().gbya() - a;
		long num2 = num;
		TimingLog.bjyr(num2);
		return num;
	}
}
internal sealed class CoverageTable : TableRecord
{
	private ushort[] glyphIds;

	private uint startCode;

	private uint entryCount;

	internal override void ReadHeader(TableReader a)
	{
		// The first two values are read only to move past them; the third and fourth give the
		// start code and the entry count.
		a.foie();
		a.foie();
		startCode = a.foie();
		entryCount = a.foie();
		List<ushort> readIds = new List<ushort>();
		uint num = default(uint);
		// Reads exactly entryCount ids in file order, so id i belongs to code startCode + i.
		for (num = 0u; num < entryCount; num++)
		{
			ushort num2 = a.foid();
			readIds.Add(num2);
		}
		glyphIds = readIds.ToArray();
		// The base class reads its own part only after this table's fields are consumed.
		base.ReadHeader(a);
	}

	public override uint MapGlyph(uint a)
	{
		// Testing a < startCode first keeps the unsigned subtraction from wrapping. With startCode
		// 32 and ids [5,6,7]: code 33 gives index 1 and returns 6; codes 31 and 35 return 0.
		if (a < startCode || a - startCode >= entryCount || a - startCode >= (uint)glyphIds.Length)
		{
			return 0u;
		}
		return glyphIds[(int)(a - startCode)];
	}
}
internal sealed class XpsLoader : DocumentHelper
{
	internal static void LoadFromFile(string a, Document b, XpsLoadOptions c)
	{
		// Passes false as the last argument, so ReadPages does not dispose the stream; the using
		// block closes the file instead.
		using (Stream stream = File.OpenRead(a))
		{
			Stream stream2 = stream;
			Document document = b;
			XpsLoadOptions xpsLoadOptions = c;
			bool keepOpened = default(bool);
			LoadFromStream(stream2, document, xpsLoadOptions, keepOpened);
		}
	}

	private static IList<PageContent> ReadPages(Stream a, Document b, XpsLoadOptions c, bool d)
	{
		PageSet pageSet = null;
		ImportOptions options = new ImportOptions();
		options.edun(true);
		// The same evgj test decides Create or Append here and whether LoadFromStream calls hdih
		// or evgl, so the two choices stay in step.
		options.eduh(!DocumentHelper.evgj(b.hdle()));
		options.eduf(DocumentHelper.evgj(b.hdle()) ? ImportMode.Create : ImportMode.Append);
		try
		{
			pageSet = new PageSet(a, new PackageReader());
			// Any failure while opening or checking the package becomes a FileLoadException, and
			// the original exception is not kept.
			PageLoader.bxqz(pageSet, (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ".ZKCHMMm:;", new object[1] { b }), StringTable3.fnyf(-1479913526));
		}
		catch (Exception)
		{
			throw new FileLoadException(StringTable3.fnyf(-1480101416));
		}
		if (DocumentHelper.evgk(b.hdle()) || !DocumentHelper.evgg(b.hdle()) && DocumentHelper.evgf(c) && DocumentHelper.evgf(SaveFormat.Pdf))
		{
			// Batching applies only when BatchSize is between 1 and the page count. For example, a
			// BatchSize of 10 on 4 pages falls through to the single pass.
			if (c.BatchSize > 0 && c.BatchSize <= pageSet.amhu())
			{
				PageBatchReader batchReader = new PageBatchReader(pageSet, options);
				// The batcher stays on the Document, and SaveAsXps disposes it and sets it to null
				// later. This path returns null instead of a page list.
				b.hdgq = new ThreadBatcher(false, c.BatchSize, pageSet.amhu());
				b.hdgq.avhy(batchReader, 1, b.hdgq.ewwl());
				b.hdjj(batchReader.cegn());
				return null;
			}
		}
		PageBatchReader reader;
		List<List<PageContent>> pageGroups;
		try
		{
			reader = new PageBatchReader(pageSet, options);
			reader.bfhv();
			pageGroups = reader.cefz();
			b.hdjj(reader.cegn());
		}
		catch (Exception ex)
		{
			// AbortException passes through unchanged so that an abort still reaches the caller;
			// other failures are reported as a load error.
			if (ex is AbortException)
			{
				throw;
			}
			throw new FileLoadException(StringTable3.fnyf(-1480101416));
		}
		IList<PageContent> pages = new List<PageContent>();
		// Flattens the batch groups into one list in their original order: groups [[p1,p2],[p3]]
		// give [p1,p2,p3].
		foreach (List<PageContent> group in pageGroups)
		{
			foreach (PageContent page in group)
			{
				pages.Add(page);
			}
		}
		// When d is true and the stream is a FileStream, it is disposed here. Other stream types,
		// and calls with d set to false, leave the stream for the caller to close.
		if (d && a is FileStream)
		{
			((FileStream)a).Dispose();
		}
		return pages;
	}

	internal static void LoadFromStream(Stream a, Document b, XpsLoadOptions c, bool d)
	{
		IList<PageContent> list = ReadPages(a, b, c, d);
		if (DocumentHelper.evgj(b.hdle()))
		{
			b.hdih(list);
		}
		else
		{
			DocumentHelper.evgl(list, b, c);
		}
	}

	internal static void SaveAsXps(Document a, Stream b, XpsSaveOptions c)
	{
		int pageIndex = 0;
		MatrixBuilder capturedHtml = default(MatrixBuilder);
		Queue<PageContent> queue = default(Queue<PageContent>);
		try
		{
			// evhb fills pageIndex and capturedHtml by reference, and the finally block relies on
			// capturedHtml being set.
			queue = DocumentHelper.evhb(a, ref capturedHtml, c, ref pageIndex, false);
			DocumentHelper.evhq(DocumentHelper.evhj(queue), c, true, a.hdgq);
			WritePages(a, c, queue, b, DocumentHelper.evgh(a));
		}
		finally
		{
			// Runs whether or not the write succeeds: the batcher is disposed and cleared,
			// capturedHtml is released when aqun reports true, and ResourceCleaner runs last.
			if (a.hdgq != null)
			{
				a.hdgq.Dispose();
			}
			a.hdgq = null;
			if (capturedHtml != null && capturedHtml.aqun())
			{
				capturedHtml.aqve();
			}
			ResourceCleaner.ekeb();
		}
	}

	internal static void WritePages(Document a, XpsSaveOptions b, Queue<PageContent> c, Stream d, bool e)
	{
		ExportState exportState = new ExportState();
		// With a batcher present, the writer stages are registered on it and avia runs them; the
		// queue c is not used on this path.
		if (a.hdgq != null)
		{
			if (e)
			{
				a.hdgq.avhz(new ProgressTracker(), 3, b.BatchSize);
			}
			a.hdgq.avhz(new XpsWriter(d, DocumentHelper.evhi(a), exportState, false, false), 1, b.BatchSize);
			a.hdgq.avia();
			return;
		}
		XpsWriter writer = new XpsWriter(DocumentHelper.evhi(a), exportState, false);
		// Pages are dequeued one at a time, so the queue is empty when the loop ends. exhk and the
		// final write to d run only after every page has gone through exhj.
		while (c.Count > 0)
		{
			IList<PageContent> list = new List<PageContent> { c.Dequeue() };
			if (e)
			{
				DocumentHelper.evgs(list);
			}
			writer.exhj(list[0]);
		}
		writer.exhk();
		writer.exho().__nd7b21c61d91de73ae015264b(d);
	}
}
[DebuggerStepThrough]
internal static class StringBuilderPool
{
	[Serializable]
	private sealed class BuilderFactory
	{
		/// <summary>
		/// A single shared instance, so that CreateBuilder can be passed to the pool as a delegate.
		/// </summary>
		public static readonly StringBuilderPool.BuilderFactory Instance;

		static BuilderFactory()
		{
			Instance = new StringBuilderPool.BuilderFactory();
		}

		internal StringBuilder CreateBuilder()
		{
			return new StringBuilder();
		}
	}

	private static readonly LocalPool<StringBuilder> pool;

	static StringBuilderPool()
	{
		pool = new LocalPool<StringBuilder>(BuilderFactory.Instance.CreateBuilder);
	}

	/// <summary>
	/// The caller must dispose the returned value to give the builder back, and must not use
	/// Builder afterwards, because another renter may receive it.
	/// </summary>
	public static PooledBuilder Rent()
	{
		return new PooledBuilder(pool.grmv(), pool);
	}

	internal struct PooledBuilder : IDisposable
	{
		public readonly StringBuilder Builder;

		private readonly LocalPool<StringBuilder> owner;

		public PooledBuilder(StringBuilder a, LocalPool<StringBuilder> b)
		{
			Builder = a;
			owner = b;
		}

		public override string ToString()
		{
			return Builder.ToString();
		}

		public void Dispose()
		{
			StringBuilder a = Builder;
			// Builders with a capacity above 1024 are not returned to the pool; they are left for
			// the garbage collector, which keeps large buffers out of it. Returned builders are
			// cleared first, so the next renter starts with an empty builder.
			if (a.Capacity <= 1024)
			{
				a.Length = 0;
				owner.grmx(a);
			}
		}
	}
}
internal static class PropertyWriter
{
	[Serializable]
	private sealed class NearZeroFilter
	{
		/// <summary>
		/// Created on first use in ApplyProperties and reused on later calls.
		/// </summary>
		public static Predicate<float> CachedPredicate;

		public static readonly PropertyWriter.NearZeroFilter Instance;

		static NearZeroFilter()
		{
			Instance = new PropertyWriter.NearZeroFilter();
		}

		internal bool IsNearZero(float a)
		{
			// Counts a value as zero when its absolute value is below 0.001: 0.0005 counts as
			// zero, 0.002 does not.
			return System.Math.Abs(a) < 0.001;
		}
	}

	public static void ApplyProperties(IResourceScope a, IDocumentSession2 b)
	{
		a.GetContext().__ncdcb5402f4eb0feee94da79d().__n41fdb354adaf7e524271e5cf(b.GetRenderer().__nd389e5c0f5a37877348444f6(a));
		a.GetContext().__ncdcb5402f4eb0feee94da79d().__nae6f99611920ebf2db3f238e(b.GetRenderer().__nf18c367944ae4bd0004bb87d());
		// Both float properties are read as lengths, converted to Units.gmpo, and narrowed to
		// float.
		a.GetContext().__ncdcb5402f4eb0feee94da79d().__na509814e8e118279aab842c4((float)b.GetRenderer().__nfef34a2ee66ec881e6433186().floq(Units.gmpo));
		a.GetContext().__ncdcb5402f4eb0feee94da79d().__n3557e6d2739c95790f043a9e(b.GetRenderer().__n18cbad6aa19e755f44194a02());
		a.GetContext().__ncdcb5402f4eb0feee94da79d().__n5f23ff49b927d6bc1ea375ab(b.GetRenderer().__n5c821bee0d2e7f5218802ba5());
		a.GetContext().__ncdcb5402f4eb0feee94da79d().__n9f34733932aa25f7d60cd2bb((float)b.GetRenderer().__n339d1fae7f2536679f2fff1f().floq(Units.gmpo));
		if (b.GetRenderer().__nacd5ae8faeb99fc5bf716ef6() != null)
		{
			float[] array = b.GetRenderer().__nacd5ae8faeb99fc5bf716ef6();
			Predicate<float> predicate = NearZeroFilter.CachedPredicate;
			if (predicate == null)
			{
				predicate = NearZeroFilter.Instance.IsNearZero;
				Predicate<float> predicate2 = predicate;
				NearZeroFilter.CachedPredicate = predicate2;
			}
			// When every entry is near zero, the context gets null instead of the array. An empty
			// array also gives null, because TrueForAll returns true when there are no entries.
			// For example, {0.0005, -0.0002} gives null, while {0, 2} passes the array through.
			if (Array.TrueForAll(array, predicate))
			{
				a.GetContext().__ncdcb5402f4eb0feee94da79d().__n3299a02f2978c088838d933e(null);
				return;
			}
		}
		// Reached when the array is null or holds at least one value that is not near zero; a null
		// array is passed on as null.
		a.GetContext().__ncdcb5402f4eb0feee94da79d().__n3299a02f2978c088838d933e(b.GetRenderer().__nacd5ae8faeb99fc5bf716ef6());
	}
}
