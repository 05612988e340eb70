/// <summary>
/// Groups several internal helpers. ImageElement4 is a drawing content operator that hands out its
/// image's stream, and two MemberAccessor subclasses read, write and invoke members chosen by an
/// integer id. Measure2 keeps lower, middle and upper bounds ordered, and its nested factory clamps
/// negative input to zero. DecimalCounterState is a singleton of lock-guarded one-slot counters.
/// BidiUtil sorts characters by bidirectional category and splits text into left-to-right and
/// right-to-left runs, reversing right-to-left segments character by character.
/// </summary>
internal sealed class ImageElement4 : ImageElementBase, IImageElement, IContentSource2, IContentOperator, ContentItem2, ChildPage, IContainerNode
{
	public override IFlowNode CreateOptions()
	{
		// Looks up the image twice and yields null when there is no image, so callers must accept
		// a null node.
		return (__n22e0949477bc1babd58afde5() != null) ? __n22e0949477bc1babd58afde5().GetStreamObject() : null;
	}

	public override DraneZo.Resources GetResources2()
	{
		return null;
	}

	/// <summary>
	/// Returns whatever is held in fukh, which may be null, as CreateOptions checks before using
	/// it.
	/// </summary>
	public DraneZo.XImage __n22e0949477bc1babd58afde5()
	{
		return fukh;
	}

	public override bool IsClosed()
	{
		return false;
	}

	public override bool IsFilled()
	{
		return false;
	}

	public override bool IsStroked()
	{
		return true;
	}

	public override bool IsClipping()
	{
		return true;
	}

	/// <summary>
	/// Builds a new one-element list holding this element on each call, so a caller may change the
	/// list without touching the element.
	/// </summary>
	public override System.Collections.Generic.List<IContentOperator> __n598732cdacfcece5f8d831da()
	{
		return new System.Collections.Generic.List<IContentOperator>(new IContentOperator[]{this});
	}
}

/// <summary>
/// Only id 589990625 is handled here: GetField returns a PropertyAccessor bound to that id, and
/// InvokeMethod with the same id runs BuildTitle. Every other id goes to the base class.
/// </summary>
internal sealed class PropertyHolderA : MemberAccessor
{
	public PropertyHolderA()
	{
		InitializeState(this);
	}

	protected static void InitializeState(PropertyHolderA a)
	{
	}

	public string BuildTitle()
	{
		// The title is a fixed join of table entries in this order, and some keys appear more than
		// once, so changing one key changes every place it is used.
		return StringTable5.Lookup(-843718177) + StringTable5.Lookup(-843716548) + StringTable5.Lookup(-843715980) + StringTable5.Lookup(-843716059) + StringTable5.Lookup(-843715863) + StringTable5.Lookup(-843715845) + StringTable5.Lookup(-843715907) + StringTable5.Lookup(-843715762) + StringTable5.Lookup(-843715758) + StringTable5.Lookup(-843715731) + StringTable5.Lookup(-843718362) + StringTable5.Lookup(-843715728) + StringTable5.Lookup(-843715827) + StringTable5.Lookup(-843716059) + StringTable5.Lookup(-843715863) + StringTable5.Lookup(-843715845) + StringTable5.Lookup(-843715907) + StringTable5.Lookup(-843715762) + StringTable5.Lookup(-843715645) + StringTable5.Lookup(-843715731) + StringTable5.Lookup(-843718362) + StringTable5.Lookup(-843715728) + StringTable5.Lookup(-843715614);
	}

	public override object GetField(string a, int b, bool c, bool d, bool e)
	{
		int f = b;

		if (f == 589990625)
		{
			return new PropertyAccessor(this, StringTable5.Lookup(-843715587), 589990625);
		}

		return base.GetField(a, b, c, d, e);
	}

	public override object InvokeMethod(string a, int b, object[] c)
	{
		int d = b;

		if (d == 589990625)
		{
			return BuildTitle();
		}

		return base.InvokeMethod(a, b, c);
	}
}

/// <summary>
/// Holds four anchor points and a colour, and gives id-based get, set and invoke access to them, so
/// each field id must match across the three dispatch methods.
/// </summary>
internal sealed class PropertyHolderB : MemberAccessor
{
	public Anchor StartPoint;
	public Anchor ControlPointA;
	public Anchor ControlPointB;
	public Anchor EndPoint;
	public ColorSpec Color;
	public BoundingBox3 Bounds;
	public PropertyHolderB()
	{
		InitializeFields(this);
	}

	protected static void InitializeFields(PropertyHolderB a)
	{
		// Called from the constructor, so Color always starts from this table entry and the
		// default tolerance until a caller replaces it.
		a.Color = new ColorSpec(StringTable5.Lookup(-843739782), default(Tolerance<int>));
	}

	/// <summary>
	/// Uses only StartPoint and EndPoint, with btrj on the horizontal axis and btrk on the vertical
	/// one, and leaves out both control points. For example, start (2,5) and end (7,1) give Left 2,
	/// Right 7, Top 5 and Bottom 1.
	/// </summary>
	public void ComputeBounds()
	{
		Bounds = new BoundingBox3();
		double right = System.Math.Max((double)StartPoint.btrj, (double)EndPoint.btrj);
		Bounds.Right = right;
		double left = System.Math.Min((double)StartPoint.btrj, (double)EndPoint.btrj);
		Bounds.Left = left;
		double top = System.Math.Max((double)StartPoint.btrk, (double)EndPoint.btrk);
		Bounds.Top = top;
		double bottom = System.Math.Min((double)StartPoint.btrk, (double)EndPoint.btrk);
		Bounds.Bottom = bottom;
	}

	public string BuildSummary()
	{
		// Writes the colour text and then each of the four points as an x/y pair through
		// FormatNumber, reusing the same separator keys between x and y and after each point.
		return StringTable5.Lookup(-843739893) + Color.__n92fbbe24f3cac05c50f0b331() + StringTable5.Lookup(-844706570) + StringTable5.Lookup(-843739862) + TextScriptClassifier.FormatNumber(StartPoint.btrj) + StringTable5.Lookup(-843739698) + TextScriptClassifier.FormatNumber(StartPoint.btrk) + StringTable5.Lookup(-843739694) + StringTable5.Lookup(-843739673) + TextScriptClassifier.FormatNumber(ControlPointA.btrj) + StringTable5.Lookup(-843739698) + TextScriptClassifier.FormatNumber(ControlPointA.btrk) + StringTable5.Lookup(-843739694) + StringTable5.Lookup(-843739656) + TextScriptClassifier.FormatNumber(ControlPointB.btrj) + StringTable5.Lookup(-843739698) + TextScriptClassifier.FormatNumber(ControlPointB.btrk) + StringTable5.Lookup(-843739694) + StringTable5.Lookup(-843739751) + TextScriptClassifier.FormatNumber(EndPoint.btrj) + StringTable5.Lookup(-843739698) + TextScriptClassifier.FormatNumber(EndPoint.btrk) + StringTable5.Lookup(-843739694) + StringTable5.Lookup(-843739713);
	}

	/// <summary>
	/// Sets the field chosen by id, splitting the ids at 507445909 into two switches, and returns
	/// the value it stored. A value of the wrong type makes the cast throw, and an unknown id goes
	/// to the base setter.
	/// </summary>
	public override object __nccbf0bf152ed9c36c4ffae95(string a, int b, object c, bool d)
	{
		int e = b;

		if (e <= 507445909)
		{
			switch (e)
			{
				case 3306987:
					Bounds = (BoundingBox3)c;
					return c;
				case 507445909:
					EndPoint = (Anchor)c;
					return c;
			}
		}
		else
		{
			switch (e)
			{
				case 516111956:
					Color = (ColorSpec)c;
					return c;
				case 937600255:
					ControlPointB = (Anchor)c;
					return c;
				case 937600254:
					ControlPointA = (Anchor)c;
					return c;
				case 1498910894:
					StartPoint = (Anchor)c;
					return c;
			}
		}

		return base.__nccbf0bf152ed9c36c4ffae95(a, b, c, d);
	}

	/// <summary>
	/// Field ids return the field itself, while 337445660 and 2034156613 return a PropertyAccessor
	/// for the method that InvokeMethod runs under the same id.
	/// </summary>
	public override object GetField(string a, int b, bool c, bool d, bool e)
	{
		int f = b;

		if (f <= 507445909)
		{
			switch (f)
			{
				case 3306987:
					return Bounds;
				case 337445660:
					return new PropertyAccessor(this, StringTable5.Lookup(-843739575), 337445660);
				case 507445909:
					return EndPoint;
			}
		}
		else
		{
			if (f <= 937600255)
			{
				switch (f)
				{
					case 516111956:
						return Color;
					case 937600254:
						return ControlPointA;
					case 937600255:
						return ControlPointB;
				}
			}
			else
			{
				switch (f)
				{
					case 2034156613:
						return new PropertyAccessor(this, StringTable5.Lookup(-843739555), 2034156613);
					case 1498910894:
						return StartPoint;
				}
			}
		}

		return base.GetField(a, b, c, d, e);
	}

	/// <summary>
	/// Id 337445660 returns the summary text. Id 2034156613 rebuilds Bounds and returns null,
	/// because ComputeBounds has no result.
	/// </summary>
	public override object InvokeMethod(string a, int b, object[] c)
	{
		int d = b;

		if (d == 337445660)
		{
			return BuildSummary();
		}

		if (d == 2034156613)
		{
			ComputeBounds();
			return null;
		}

		return base.InvokeMethod(a, b, c);
	}

	/// <summary>
	/// Adds this class's six names before calling the base, so they come first in the list.
	/// </summary>
	public override void ListProperties(ElementList3<string> a)
	{
		a.Add(StringTable5.Lookup(-845096524));
		a.Add(StringTable5.Lookup(-844389249));
		a.Add(StringTable5.Lookup(-845081737));
		a.Add(StringTable5.Lookup(-844196551));
		a.Add(StringTable5.Lookup(-844196563));
		a.Add(StringTable5.Lookup(-845081768));
		base.ListProperties(a);
	}
}

/// <summary>
/// Stores three bounds and a bit mask of those set explicitly (1 lower, 2 middle, 4 upper). Each
/// getter first normalizes the bounds once against a length context so that lower ≤ middle ≤ upper,
/// and each setter clears resolved so the next getter call with a context normalizes again.
/// </summary>
internal class Measure2 : IBlendResult, IIndexedStorage
{
	private IBlendResult lower;
	private IBlendResult middle;
	private IBlendResult upper;
	private int explicitFlags;
	/// <summary>
	/// Becomes true only after Normalize runs with a non-null context.
	/// </summary>
	private bool resolved;
	/// <summary>
	/// A bound whose amst() is true gets a default: lower becomes 0, middle takes lower's value and
	/// upper becomes int.MaxValue. For example, lower unset, middle 40 and upper unset give (0, 40,
	/// int.MaxValue).
	/// </summary>
	public IntVector3 ComputeSpan(LengthValue2 a)
	{
		int lowerValue = (GetLower(a).amst()) ? (0) : (((INumericValue2)GetLower(a).AsDeviceSpace()).Offset(a));
		int middleValue = (GetMiddle(a).amst()) ? (lowerValue) : (((INumericValue2)GetMiddle(a).AsDeviceSpace()).Offset(a));
		int upperValue = (GetUpper(a).amst()) ? (int.MaxValue) : (((INumericValue2)GetUpper(a).AsDeviceSpace()).Offset(a));
		return IntVector3.Create(lowerValue, middleValue, upperValue);
	}

	/// <summary>
	/// Codes 3072, 3584 and 2560 pick lower, middle and upper, and any other code is ignored.
	/// Passing c as true stores the bound without marking it explicit.
	/// </summary>
	public virtual void SetChild(int a, IBlendResult b, bool c)
	{
		if (a == 3072)
		{
			SetLowerBound(b, c);
			return;
		}

		if (a == 3584)
		{
			SetMiddleBound(b, c);
			return;
		}

		if (a == 2560)
		{
			SetUpperBound(b, c);
		}
	}

	/// <summary>
	/// Passes a null context, so nothing is normalized and the stored bound comes back as it is.
	/// </summary>
	public virtual IBlendResult GetChild(int a)
	{
		if (a == 3072)
		{
			return GetLower(null);
		}

		return (a != 3584) ? ((a == 2560) ? GetUpper(null) : null) : GetMiddle(null);
	}

	/// <summary>
	/// The explicit bit is only ever set here and never cleared, so a bound once marked explicit
	/// stays so.
	/// </summary>
	protected void SetLowerBound(IBlendResult a, bool b)
	{
		lower = a;

		if (!b)
		{
			explicitFlags |= 1;
		}

		resolved = false;
	}

	protected void SetUpperBound(IBlendResult a, bool b)
	{
		upper = a;

		if (!b)
		{
			explicitFlags |= 4;
		}

		resolved = false;
	}

	protected void SetMiddleBound(IBlendResult a, bool b)
	{
		middle = a;

		if (!b)
		{
			explicitFlags |= 2;
		}

		resolved = false;
	}

	/// <summary>
	/// Returns early when already resolved or when the context is null. A null context does not set
	/// resolved, so a later call with a context still normalizes. It calls amst() on all three
	/// bounds, so each must be set before that.
	/// </summary>
	private void Normalize(LengthValue2 a)
	{
		if (resolved)
		{
			return;
		}

		if (a == null)
		{
			return;
		}

		// When lower is above upper and lower is explicit, upper is raised to lower, unless upper
		// is negative or a ScaledFactor, in which case it is replaced by a wrapped interned key.
		// Otherwise lower drops to upper. For example, an explicit lower of 50 and an upper of 30
		// make upper 50.
		if (!lower.amst() && !upper.amst() && ((INumericValue2)lower.AsDeviceSpace()).Offset(a) > ((INumericValue2)upper.AsDeviceSpace()).Offset(a))
		{
			if ((explicitFlags & 1) != 0)
			{
				if (((INumericValue2)upper.AsDeviceSpace()).Offset(a) < 0 || (object)upper is ScaledFactor)
				{
					upper = new ColorWrapper(InternedKey.Intern(9, StringTable5.Lookup(-843582787)));
				}
				else
				{
					upper = lower;
				}
			}
			else
			{
				lower = upper;
			}
		}

		// When middle is above upper, an explicit upper wins if middle is explicit too, an
		// explicit middle alone pulls upper up to it, and otherwise middle drops to upper. The
		// next branch treats middle below lower the same way, with lower's explicit bit deciding
		// which one moves.
		if (!middle.amst() && !upper.amst() && ((INumericValue2)middle.AsDeviceSpace()).Offset(a) > ((INumericValue2)upper.AsDeviceSpace()).Offset(a))
		{
			if ((explicitFlags & 2) != 0)
			{
				if ((explicitFlags & 4) != 0)
				{
					middle = upper;
				}
				else
				{
					upper = middle;
				}
			}
			else
			{
				middle = upper;
			}
		}
		else if (!middle.amst() && !lower.amst() && ((INumericValue2)middle.AsDeviceSpace()).Offset(a) < ((INumericValue2)lower.AsDeviceSpace()).Offset(a))
		{
			if ((explicitFlags & 1) != 0)
			{
				middle = lower;
			}
			else
			{
				lower = middle;
			}
		}

		// With middle and upper both unset and lower explicit, middle follows lower.
		if (middle.amst() && upper.amst() && (explicitFlags & 1) != 0)
		{
			middle = lower;
		}

		resolved = true;
	}

	public IBlendResult GetLower(LengthValue2 a)
	{
		Normalize(a);
		return lower;
	}

	public IBlendResult GetUpper(LengthValue2 a)
	{
		Normalize(a);
		return upper;
	}

	public IBlendResult GetMiddle(LengthValue2 a)
	{
		Normalize(a);
		return middle;
	}

	public override string ToString()
	{
		// Uses null contexts, so printing never triggers normalization, and ?. lets null bounds
		// print as empty.
		return StringTable5.Lookup(-843832696) + GetLower(null)?.AsObject() + StringTable5.Lookup(-843832671) + GetUpper(null)?.AsObject() + StringTable5.Lookup(-843832652) + GetMiddle(null)?.AsObject() + StringTable5.Lookup(-844753667);
	}

	public override Measure2 __n0e76c20a2beee54025997d8e()
	{
		return this;
	}

	public override object AsObject()
	{
		return this;
	}

	/// <summary>
	/// Combines the same fields that Equals compares, with the usual 31 multiplier and 1231/1237
	/// for the flag. Equal bounds in different resolved states therefore hash and compare as
	/// different.
	/// </summary>
	public override int GetHashCode()
	{
		int prime = 31;
		int result = 1;
		result = prime * result + explicitFlags;
		result = prime * result + (resolved ? 1231 : 1237);
		result = prime * result + ObjectComparer.emeo(lower);
		result = prime * result + ObjectComparer.emeo(middle);
		result = prime * result + ObjectComparer.emeo(upper);
		return result;
	}

	public override bool Equals(object a)
	{
		if ((object)this == a)
		{
			return true;
		}

		Measure2 other = a as Measure2;

		if (other == null)
		{
			return false;
		}

		return explicitFlags == other.explicitFlags && resolved == other.resolved && ObjectComparer.emen(lower, other.lower) && ObjectComparer.emen(middle, other.middle) && ObjectComparer.emen(upper, other.upper);
	}
	/// <summary>
	/// Creates Measure2 instances. When ehcb is 17 or 127, negative input becomes PointLength.Zero
	/// before it is stored.
	/// </summary>
	internal sealed class BoundFactory : MeasureFactoryBase
	{
		public override IBlendResult CreateInstance()
		{
			return new Measure2();
		}

		/// <summary>
		/// A ScaledFactor counts as negative by its scaled value. Any other box counts only when
		/// enabled and its Offset() is below zero, so a disabled box is never negative.
		/// </summary>
		private static bool IsNegative(CellBox a)
		{
			if ((object)a is ScaledFactor && ((ScaledFactor)(object)a).GetScaledValue() < 0d)
			{
				return true;
			}

			return (a.IsEnabled()) ? (((INumericValue2)a).Offset() < 0) : false;
		}

		/// <summary>
		/// A value that is already a Measure2 is returned unchanged. Under the clamping codes, if
		/// the result has an explicit middle, every other explicit bit is dropped so that only bit
		/// 2 remains. The cast needs the base to return a Measure2.
		/// </summary>
		public override IBlendResult Resolve(IBlendResult a, ChainedScope b, ElementBase4 c)
		{
			if (a is Measure2)
			{
				return a;
			}

			if (this.ehcb == 17 || this.ehcb == 127)
			{
				CellBox deviceSpace = a.AsDeviceSpace();

				if (deviceSpace != null && BoundFactory.IsNegative(deviceSpace))
				{
					a = PointLength.Zero;
				}

				Measure2 measure = (Measure2)base.Resolve(a, b, c);

				if ((measure.explicitFlags & 2) != 0)
				{
					measure.explicitFlags = 2;
				}

				return measure;
			}

			return base.Resolve(a, b, c);
		}

		/// <summary>
		/// The target's AsObject() must be an IIndexedStorage. The bound is always stored as
		/// explicit (false) and a is changed in place and returned. A negative value becomes zero
		/// under the clamping codes.
		/// </summary>
		internal override IBlendResult Apply(IBlendResult a, int b, IBlendResult c)
		{
			IIndexedStorage storage = (IIndexedStorage)a.AsObject();

			if (this.ehcb == 17 || this.ehcb == 127)
			{
				CellBox deviceSpace = c.AsDeviceSpace();

				if (deviceSpace != null && BoundFactory.IsNegative(deviceSpace))
				{
					storage.SetChild(b, PointLength.Zero, false);
					return a;
				}
			}

			storage.SetChild(b, c, false);
			return a;
		}
	}
}

/// <summary>
/// Each create method wraps its argument in a new object, except CreateBuilder, which returns null.
/// </summary>
internal sealed class ObjectFactory2 : FactoryBase, IProvider, IBuilder, IDisposableNode
{
	public ILocation CreateRequestHandler(ScriptWindow a)
	{
		ScriptWindow b = a;
		return new ILocation(b);
	}

	public ITransactionLog CreateBuilder(IWindow a)
	{
		// Always returns null, so callers must not expect a builder from this factory.
		return null;
	}

	public IReader2 CreateReader(IWindow a)
	{
		return new ReaderImpl();
	}

	public IConsole CreateContext(System.IServiceProvider a)
	{
		System.IServiceProvider b = a;
		return new MessageLogger(b);
	}

	public IWindow CreateDocument(CreationContext a)
	{
		CreationContext b = a;
		return new WindowObject(b);
	}
}

/// <summary>
/// A process-wide singleton whose values live in one-element arrays, each guarded by its own lock
/// object. Stamp and Marker start at -1 and Tally starts at 0.
/// </summary>
internal sealed class DecimalCounterState
{
	internal decimal[] DecimalSlots;
	internal long[] CounterSlots;
	internal readonly object CounterLock;
	internal readonly object DecimalLock;
	private long[] cachedValue;
	private readonly object cacheLock;
	internal long[] Stamp;
	internal int[] Tally;
	internal readonly object StampLock;
	internal long[] Marker;
	internal readonly object MarkerLock;
	/// <summary>
	/// Built eagerly by the static initializer, and the private constructor keeps it the only
	/// instance.
	/// </summary>
	private static readonly DecimalCounterState instance = new DecimalCounterState();
	private const decimal Hundred = 100m;
	private DecimalCounterState()
	{
		DecimalSlots = new decimal[1];
		CounterSlots = new long[1];
		CounterLock = new object();
		DecimalLock = new object();
		cachedValue = new long[1];
		cacheLock = new object();
		Stamp = new long[1];
		Tally = new int[1];
		StampLock = new object();
		Marker = new long[1];
		MarkerLock = new object();
		Stamp[0] = -1L;
		Tally[0] = 0;
		Marker[0] = -1L;
	}

	public static DecimalCounterState GetInstance()
	{
		return DecimalCounterState.instance;
	}

	internal long ReadCached()
	{
		lock (cacheLock)
		{
			return cachedValue[0];
		}
	}

	/// <summary>
	/// Same locking as a lock statement: lockTaken makes sure the lock is released only if Enter
	/// actually took it.
	/// </summary>
	internal void WriteCached(long a)
	{
		object lockObject = cacheLock;

		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter(lockObject, ref lockTaken);
			cachedValue[0] = a;
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(lockObject);
			}
		}
	}

	/// <summary>
	/// Packs this object and the value into an argument array and passes them, with the host's
	/// resource stream and a fixed key, to the script engine. LogLong and LogDecimal follow the
	/// same pattern with an extra flag.
	/// </summary>
	internal void LogDouble(double a)
	{
		object[] b = new object[2]
		{
			this,(object)a
		};
		ScriptEngine engine = ScriptHost3.GetEngine();
		System.IO.Stream stream = ScriptHost3.GetResourceStream();
		engine.acfq(stream,"\x48\x2C\x2E\x3E\x37\u0060\x50\x66\x65\x46",b);
	}

	internal void LogLong(long a, bool b)
	{
		object[] c = new object[3]
		{
			this,(object)a,(object)b
		};
		ScriptEngine engine = ScriptHost3.GetEngine();
		System.IO.Stream stream = ScriptHost3.GetResourceStream();
		engine.acfq(stream,"\x4D\x53\x52\x2D\x48\u0060\x50\x66\x65\x55",c);
	}

	internal void LogDecimal(decimal a, bool b)
	{
		object[] c = new object[3]
		{
			this,(object)a,(object)b
		};
		ScriptEngine engine = ScriptHost3.GetEngine();
		System.IO.Stream stream = ScriptHost3.GetResourceStream();
		engine.acfq(stream,"\x50\x2F\x2B\x75\x50\u0060\x50\x66\x67\x40",c);
	}

	/// <summary>
	/// Reads the slot and resets it to zero under DecimalLock, so two concurrent callers cannot
	/// both take the same amount. The second one gets 0.
	/// </summary>
	internal decimal TakeDecimal()
	{
		decimal a = default(decimal);
		object lockObject = DecimalLock;

		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter(lockObject, ref lockTaken);
			a = DecimalSlots[0];
			DecimalSlots[0] = default(decimal);
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(lockObject);
			}
		}

		return a;
	}

	/// <summary>
	/// Same read-and-reset as TakeDecimal, but for the long counter under CounterLock.
	/// </summary>
	internal long TakeCounter()
	{
		lock (CounterLock)
		{
			long a = CounterSlots[0];
			CounterSlots[0] = 0L;
			return a;
		}
	}
}

/// <summary>
/// Starts with a new TextWriter2. SetWriter only replaces the reference and does not close the
/// previous writer.
/// </summary>
internal sealed class WriterHolder
{
	private TextWriter2 writer;
	public WriterHolder()
	{
		SetWriter(new TextWriter2());
	}

	public TextWriter2 GetWriter()
	{
		return writer;
	}

	public void SetWriter(TextWriter2 a)
	{
		writer = a;
	}
}

internal sealed partial class BidiUtil
{
	/// <summary>
	/// rangeStarts, rangeEnds and rangeCategories are parallel arrays indexed alike, and
	/// rangeStarts must be sorted ascending for the binary search in GetCategory.
	/// </summary>
	private static byte[] rangeCategories;
	private static int[] rangeEnds;
	private static int[] rangeStarts;
	/// <summary>
	/// Indexed by a - 1424 for 1424..1791, so it needs 368 entries.
	/// </summary>
	private static byte[] hebrewArabicCategories;
	/// <summary>
	/// Indexed directly by code point 0..255, so it needs 256 entries.
	/// </summary>
	private static byte[] latinCategories;
	/// <summary>
	/// Checks the Latin table first, then the Hebrew/Arabic table, then a binary search over the
	/// ranges. A miss returns the bitwise complement of the insertion index, and -(b+1) recovers
	/// it. For example, with starts {1792, 2304} and a = 2000, b becomes 1, and range 0 applies
	/// only if 2000 ≤ rangeEnds[0]. Gaps and points before the first range fall back to
	/// LeftToRight.
	/// </summary>
	internal static BidiUtil.BidiCategory GetCategory(int a)
	{
		if (a <= 255)
		{
			return (BidiUtil.BidiCategory)BidiUtil.latinCategories[a];
		}

		if (a >= 1424 && a <= 1791)
		{
			return (BidiUtil.BidiCategory)BidiUtil.hebrewArabicCategories[a - 1424];
		}

		int b = System.Array.BinarySearch<int>(BidiUtil.rangeStarts,a);

		if (b >= 0)
		{
			return (BidiUtil.BidiCategory)BidiUtil.rangeCategories[b];
		}

		b = -(b + 1);

		if (b == 0)
		{
			return BidiUtil.BidiCategory.LeftToRight;
		}

		if (a <= BidiUtil.rangeEnds[b - 1])
		{
			return (BidiUtil.BidiCategory)BidiUtil.rangeCategories[b - 1];
		}

		return BidiUtil.BidiCategory.LeftToRight;
	}

	/// <summary>
	/// Tests fixed Unicode blocks without the tables: Hebrew, Arabic, Arabic Supplement and the two
	/// Arabic Presentation Forms blocks.
	/// </summary>
	internal static bool IsRtlChar(char a)
	{
		if (a >= 1536 && a <= 1791 || a >= 1872 && a <= 1919 || a >= 1424 && a <= 1535 || a >= 65136 && a <= 65279 || a >= 64336 && a <= 65023)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Counts R, AL, RLE and RLO as strong right-to-left. Arabic numbers and neutrals do not count.
	/// </summary>
	internal static bool IsStrongRtl(char a)
	{
		switch (BidiUtil.GetCategory(a))
		{

		case BidiUtil.BidiCategory.RightToLeft:
		case BidiUtil.BidiCategory.ArabicLetter:
		case BidiUtil.BidiCategory.RightToLeftEmbedding:
		case BidiUtil.BidiCategory.RightToLeftOverride:
			return true;
		}

		return false;
	}

	/// <summary>
	/// Stops at the first strong right-to-left character. An empty string gives false.
	/// </summary>
	public static bool ContainsRtl(string a)
	{
		for (int i = 0; i < a.Length; ++i)
		{
			char a2 = a[i];

			if (BidiUtil.IsStrongRtl(a2))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Only the ArabicNumber category counts here, so right-to-left letters alone give false.
	/// </summary>
	public static bool ContainsWeak(string a)
	{
		for (int i = 0; i < a.Length; ++i)
		{
			char a2 = a[i];

			if (BidiUtil.GetCategory(a2) == BidiUtil.BidiCategory.ArabicNumber)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Empties the stack and appends from the top down, so the text comes out in reverse push
	/// order.
	/// </summary>
	internal static string PopToString(System.Collections.Generic.Stack<object> a)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

		while (a.Count > 0)
		{
			stringBuilder.Append(a.Pop());
		}

		return stringBuilder.ToString();
	}

	/// <summary>
	/// Starts in the left-to-right state and cuts a segment each time a character's strong-RTL test
	/// differs from the current state. For example, "abאב1" gives "ab", "אב" and "1". A leading
	/// right-to-left character only toggles the state, so no empty segment is added.
	/// </summary>
	internal static string[] SplitByDirection(string a)
	{
		System.Collections.Generic.List<string> list1 = new System.Collections.Generic.List<string>();
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		bool flag = false;

		for (int i = 0; i < a.Length; ++i)
		{
			if (BidiUtil.IsStrongRtl(a[i]) == flag)
			{
				stringBuilder.Append(a[i]);
			}
			else
			{
				if (stringBuilder.Length > 0)
				{
					list1.Add(stringBuilder.ToString());
					stringBuilder.Remove(0, stringBuilder.Length);
				}

				flag = !flag;
				stringBuilder.Append(a[i]);
			}
		}

		if (stringBuilder.Length > 0)
		{
			list1.Add(stringBuilder.ToString());
		}

		return list1.ToArray();
	}

	/// <summary>
	/// Text with neither strong right-to-left characters nor Arabic numbers becomes one
	/// left-to-right run. Otherwise each space-separated word becomes runs: right-to-left segments
	/// are reversed by char, words with only Arabic numbers become one RTL-flagged run, and plain
	/// words keep a trailing space. Consecutive spaces yield empty words, which become plain runs
	/// holding just a space.
	/// </summary>
	public static System.Collections.Generic.List<BidiUtil.BidiRun> SplitRuns(string a)
	{
		System.Collections.Generic.List<BidiUtil.BidiRun> list = new System.Collections.Generic.List<BidiUtil.BidiRun>();

		if (BidiUtil.ContainsRtl(a) || BidiUtil.ContainsWeak(a))
		{
			System.Text.StringBuilder stringBuilder1;
			System.Collections.Generic.Stack<BidiUtil.BidiRun> stack = new System.Collections.Generic.Stack<BidiUtil.BidiRun>();
			string[] words = a.Split(new char[] { ' ' });

			for (int num1 = 0; num1 < words.Length; ++num1)
			{
				string str1 = words[num1];
				stringBuilder1 = new System.Text.StringBuilder();

				if (BidiUtil.ContainsRtl(str1))
				{
					string str3;
					string[] strArray = BidiUtil.SplitByDirection(str1);

					for (int index2 = 0; index2 < strArray.Length; ++index2)
					{
						str3 = strArray[index2];

						if (BidiUtil.ContainsRtl(str3))
						{
							for (int index = str3.Length - 1; index >= 0; --index)
							{
								stringBuilder1.Append(str3[index]);
							}
						}
						else
						{
							stringBuilder1.Append(str3);
						}

						// The direction flag is taken from the unreversed segment, and the builder
						// is cleared before the next segment.
						stack.Push(new BidiUtil.BidiRun(stringBuilder1.ToString(),BidiUtil.ContainsRtl(strArray[index2])));
						stringBuilder1.Length = 0;
					}

					// Moving the runs to stack2 and popping them again undoes the first reversal,
					// so segments come out in their original left-to-right order and the stack is
					// empty again for the next word.
					System.Collections.Generic.Stack<BidiUtil.BidiRun> stack2 = new System.Collections.Generic.Stack<BidiUtil.BidiRun>();

					while (stack.Count > 0)
					{
						stack2.Push(stack.Pop());
					}

					stack = stack2;

					while (stack.Count > 0)
					{
						list.Add(stack.Pop());
					}

					if (num1 != words.Length - 1)
					{
						// Between words, a separator run from the table is added with the
						// left-to-right flag, and none is added after the last word.
						list.Add(new BidiUtil.BidiRun(StringTable5.Lookup(-844756260),false));
					}
				}
				else if (BidiUtil.ContainsWeak(str1))
				{
					list.Add(new BidiUtil.BidiRun(str1,true));

					if (num1 != words.Length - 1)
					{
						list.Add(new BidiUtil.BidiRun(StringTable5.Lookup(-844756260),false));
					}
				}
				else
				{
					stringBuilder1.Append(str1);

					if (num1 != words.Length - 1)
					{
						stringBuilder1.Append(' ');
					}

					list.Add(new BidiUtil.BidiRun(stringBuilder1.ToString(),false));
				}
			}
		}
		else
		{
			list.Add(new BidiUtil.BidiRun(a,false));
		}

		return list;
	}
	/// <summary>
	/// A mutable pair of run text and a right-to-left flag, built by SplitRuns and changeable
	/// afterwards through the setters.
	/// </summary>
	public sealed class BidiRun
	{
		private string text;
		private bool rtl;
		internal BidiRun(string a, bool b)
		{
			text = a;
			rtl = b;
		}

		public string GetText()
		{
			return text;
		}

		public void SetText(string a)
		{
			text = a;
		}

		public bool IsRtl()
		{
			return rtl;
		}

		public void SetRtl(bool a)
		{
			rtl = a;
		}
	}
}
