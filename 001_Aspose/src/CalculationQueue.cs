/*
 * Collects calculation entries, each with a target, an identity, a creation time and an optional
 * expiry and options, and turns them with shared settings into an fqj result. The Enqueue methods
 * add entries in call order, and SetOptions supplies one map for the whole build. Evaluate,
 * EvaluateWith and Run all end in BuildResult, which converts the queue and any sources into DER
 * sequences and wraps them with a writer in a gva. BuildResult reads the queue without removing
 * entries from it.
 */
using System;
using System.Collections.Generic;

internal sealed partial class CalculationQueue
{
	private OrderedKeyMap options;

	private OptionsHolder holder;

	private readonly List<CalculationQueue.QueuedCalculation> queue = new List<CalculationQueue.QueuedCalculation>();

	public CalculationQueue(OptionsHolder holder)
	{
		this.holder = holder;
	}

	public CalculationQueue(FlagOperand operand)
	{
		holder = new OptionsHolder(operand);
	}

	/// <summary>
	/// Stamps the entry with the current UTC time and leaves expiry and per-item options empty.
	/// </summary>
	public void Enqueue(iwi target, StyleDefaults2 identity)
	{
		queue.Add(new CalculationQueue.QueuedCalculation(target, identity, DateTime.UtcNow, null, null));
	}

	public void EnqueueWithOptions(iwi target, StyleDefaults2 identity, OrderedKeyMap itemOptions)
	{
		queue.Add(new CalculationQueue.QueuedCalculation(target, identity, DateTime.UtcNow, null, itemOptions));
	}

	public void EnqueueAt(iwi target, StyleDefaults2 identity, DateTime? expires, OrderedKeyMap itemOptions)
	{
		queue.Add(new CalculationQueue.QueuedCalculation(target, identity, DateTime.UtcNow, expires, itemOptions));
	}

	/// <summary>
	/// Only this overload lets the caller choose the creation time instead of DateTime.UtcNow.
	/// </summary>
	public void EnqueueWindow(iwi target, StyleDefaults2 identity, DateTime created, DateTime? expires, OrderedKeyMap itemOptions)
	{
		queue.Add(new CalculationQueue.QueuedCalculation(target, identity, created, expires, itemOptions));
	}

	public void SetOptions(OrderedKeyMap options)
	{
		this.options = options;
	}

	/// <summary>
	/// The reader's value must be a FunctionWrapper, or the cast throws first. A failure while
	/// converting the queue or creating the writer is rethrown as a ReaderException that wraps the
	/// original.
	/// </summary>
	private fqj BuildResult(IValueReader reader, DataSource[] sources, DateTime time)
	{
		FunctionWrapper function = (FunctionWrapper)reader.Value();
		DerSequence entries;
		try
		{
			// The converter delegate is created on the first build and stored in ConverterCache,
			// so later builds reuse it.
			entries = DerSequence.btpq<CalculationQueue.QueuedCalculation>(queue, CalculationQueue.ConverterCache.ItemConverter ?? (CalculationQueue.ConverterCache.ItemConverter = new Func<CalculationQueue.QueuedCalculation, WritableContent>(CalculationQueue.ConverterCache.Instance.afya)));
		}
		catch (Exception ex)
		{
			throw new ReaderException(StringTable.xjd(-301833325), ex);
		}
		RefExpression expression = new RefExpression(holder.GetInnerValue(), (ArgsContext)DateFactory.CreateCdaFromDate(time), (Asn1Collection)entries, options);
		ByteBuffer4 writer;
		try
		{
			writer = ConversionHelper2.CreateWriterForTarget(reader, (WritableContent)expression);
		}
		catch (Exception ex)
		{
			throw new ReaderException(StringTable.xjd(-301833230), ex);
		}
		DerSequence values = null;
		// values stays null when ArrayCopier.acrr reports true for sources, and gva then receives
		// a null collection.
		if (!ArrayCopier.acrr(sources))
		{
			values = DerSequence.btpp<DataSource>(sources, CalculationQueue.ConverterCache.ValueConverter ?? (CalculationQueue.ConverterCache.ValueConverter = new Func<DataSource, WritableContent>(CalculationQueue.ConverterCache.Instance.afya)));
		}
		return new fqj(new gva(expression, function, writer, (Asn1Collection)values));
	}

	public fqj Evaluate(string formula, FlagOperand operand, DataSource[] sources, DateTime time)
	{
		return EvaluateWith(formula, operand, sources, time, null);
	}

	/// <summary>
	/// A null random source is passed straight into RefValue; Evaluate always takes this path with
	/// null.
	/// </summary>
	public fqj EvaluateWith(string formula, FlagOperand operand, DataSource[] sources, DateTime time, RandomSource3 random)
	{
		if (formula == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301833270));
		}
		return BuildResult(new RefValue(formula, operand, random), sources, time);
	}

	public fqj Run(IValueReader reader, DataSource[] sources, DateTime time)
	{
		if (reader == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301833273));
		}
		return BuildResult(reader, sources, time);
	}

	public IEnumerable<string> GetFunctionNames()
	{
		return RefValue.afjo();
	}

	[Serializable]
	private sealed partial class ConverterCache
	{
		public static Func<CalculationQueue.QueuedCalculation, WritableContent> ItemConverter;

		public static Func<DataSource, WritableContent> ValueConverter;

		public static readonly CalculationQueue.ConverterCache Instance = new CalculationQueue.ConverterCache();
	}

	private sealed class QueuedCalculation
	{
		internal iwi Target;

		internal fbb Identity;

		internal TextValueType Created;

		internal TextValueType Expires;

		internal OrderedKeyMap Options;

		/// <summary>
		/// A null identity gives a default fbb, a DefaultHeap gives fbb(2,
		/// ByteBufferFactory.Instance), and anything else is cast to evn, so another type throws
		/// InvalidCastException. The evn name part is built only when auhc() is true.
		/// </summary>
		internal QueuedCalculation(iwi target, StyleDefaults2 identity, DateTime created, DateTime? expires, OrderedKeyMap options)
		{
			Target = target;
			if (identity == null)
			{
				Identity = new fbb();
			}
			else if ((object)identity is DefaultHeap)
			{
				Identity = new fbb(2, (WritableContent)ByteBufferFactory.Instance);
			}
			else
			{
				evn source = (evn)(object)identity;
				IndexedName name = source.auhc() ? new IndexedName(source.auhd()) : null;
				jex info = new jex((ArgsContext)DateFactory.CreateCdaFromDate(source.auhb()), name);
				Identity = new fbb(info);
			}
			Created = DateFactory.CreateCdaFromDate(created);
			Expires = expires.HasValue ? DateFactory.CreateCdaFromDate(expires.Value) : null;
			Options = options;
		}
	}
}
