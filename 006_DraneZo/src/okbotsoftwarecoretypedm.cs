using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using System.Linq;
using System.Runtime.InteropServices;




/// <summary>
/// Represents an amount whose arithmetic results are normalized to its precision.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed partial class Amount : ValueFormatter2
{
	/// <summary>
	/// Converter cached per thread.
	/// </summary>
	[ThreadStatic]
	private static UnitConverter2 cachedConverter;
	
	/// <summary>
	/// Precision used when converting values.
	/// </summary>
	private int precision;
	
	/// <summary>
	/// Gets the converter of the current thread, creating it on first use.
	/// </summary>
	private static UnitConverter2 GetConverter()
	{
		// The field is ThreadStatic, so each thread builds and keeps its own converter and no
		// locking is needed. The local copy means the field is read only once per call.
		UnitConverter2 converter = cachedConverter;
		if (converter == null)
		{
			cachedConverter = converter = new UnitConverter2();
		}
		return converter;
	}

	/// <summary>
	/// Takes the precision from the holder and initializes the value.
	/// </summary>
	/// <param name="holder">The value holder.</param>
	internal void Bind(Measurement.ValueHolder holder)
	{
		// Precision must be set before Initialize runs, because initialization may call
		// ConvertValue, which reads it.
		precision = ((PrecisionHolder)(object)holder).GetValue();
		Initialize(holder);
	}

	/// <summary>
	/// Converts the value using the precision of this amount.
	/// </summary>
	/// <param name="value">The value.</param>
	/// <returns>The converted value.</returns>
	protected override double ConvertValue(double value, TagKind epoch, TagKind originalCalendar)
	{
		return GetConverter().ConvertUnit(value, epoch, precision, originalCalendar);
	}

	/// <summary>
	/// Represents the addition operator.
	/// </summary>
	public static Amount operator +(Amount a, Amount b)
	{
		double result = Quantity2.QuantityOps.Add(a,b);
		// The result takes its token and precision from the left operand only, so a + b and b + a
		// can differ when the operands disagree on either.
		result = GetConverter().ConvertUnit(result,a.Token().GetParent(),a.precision,a.Token());
		return new Amount(result,a.Token(),a.precision);
	}

	/// <summary>
	/// Represents the subtraction operator; the result is never below zero.
	/// </summary>
	public static Amount operator -(Amount a, Amount b)
	{
		double result = Quantity2.QuantityOps.Subtract(a,b);
		result = GetConverter().ConvertUnit(result,a.Token().GetParent(),a.precision,a.Token());
		// The clamp is applied after conversion, so a difference that converts to a negative value
		// becomes zero. Callers can never get a negative Amount from subtraction, even when b is
		// larger than a.
		if (result < 0)
		{
			result = 0;
		}
		return new Amount(result,a.Token(),a.precision);
	}

	#region Comparison operators

	/// <summary>
	/// Represents the less-than operator.
	/// </summary>
	public static bool operator <(Amount a, Amount b)
	{
		return Quantity2.QuantityOps.Less(a,b);
	}

	/// <summary>
	/// Represents the greater-than operator.
	/// </summary>
	public static bool operator >(Amount a, Amount b)
	{
		return Quantity2.QuantityOps.Greater(a,b);
	}

	/// <summary>
	/// Represents the less-than-or-equal operator.
	/// </summary>
	public static bool operator <=(Amount a, Amount b)
	{
		return Quantity2.QuantityOps.LessOrEqual(a,b);
	}

	/// <summary>
	/// Represents the greater-than-or-equal operator.
	/// </summary>
	public static bool operator >=(Amount a, Amount b)
	{
		return Quantity2.QuantityOps.GreaterOrEqual(a,b);
	}

	/// <summary>
	/// Represents the equal operator.
	/// </summary>
	public static bool operator ==(Amount a, Amount b)
	{
		// Comparing as object avoids calling this operator again. The same reference, or both
		// null, counts as equal.
		if ((object)a == (object)b)
		{
			return true;
		}

		// Only a needs a null check here. A non-null a with a null b is left to Equals.
		if ((object)a == null)
		{
			return false;
		}
		return (a.Equals(b));
	}

	/// <summary>
	/// Represents the not equal operator.
	/// </summary>
	public static bool operator !=(Amount a, Amount b)
	{
		// This is defined through == so the two operators can never disagree.
		return !(a == b);
	}
	#endregion

	#region Nested types

	/// <summary>
	/// Holds a precision value.
	/// </summary>
	private sealed class PrecisionHolder : Quantity2.QuantityBuilder
	{
		private int precision;

		/// <summary>
		/// Gets the precision.
		/// </summary>
		public int GetValue()
		{
			return precision;
		}

		/// <summary>
		/// Sets the precision.
		/// </summary>
		public void SetValue(int value)
		{
			precision = value;
		}
	}
	#endregion
}

/// <summary>
/// Shared service whose operations run through the runtime invoker.
/// </summary>
internal sealed class ServiceProxy
{
	/// <summary>
	/// Singleton instance.
	/// </summary>
	internal static ServiceProxy Instance;
	
	private PluginLoader pluginLoader;
	
	private string primaryText;
	
	private string secondaryText;
	
	private int primaryId;
	
	private int secondaryId;
	
	private readonly System.Collections.Generic.List<string> entries;

	static ServiceProxy()
	{
		// This runs once per type, before the first use of any member. An exception here makes
		// every later use of the type fail with a type initializer error.
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		System.IO.Stream s = ResourceLoader7.GetStream();
		invoker.Invoke(s,"*arf!Ci+&d",null);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ServiceProxy"/> class.
	/// </summary>
	public ServiceProxy()
	{
		// The readonly entries field can only be assigned through a ref in the constructor, which
		// is why loading happens here. State must be loaded before Prepare, which receives the
		// instance.
		LoadState(ref pluginLoader,ref primaryId,ref secondaryId,ref entries);
		Prepare();
	}

	/// <summary>
	/// Gets the singleton instance.
	/// </summary>
	public static ServiceProxy GetInstance()
	{
		// Returns the stored field as is, so the result is null until something assigns Instance.
		return Instance;
	}

	/// <summary>
	/// Registers the given instance.
	/// </summary>
	private static void Register(ServiceProxy proxy)
	{
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		System.IO.Stream s = ResourceLoader7.GetStream();
		invoker.Invoke(s,"?\"%J`Ci+&C",new object[]{proxy});
	}
	
	/// <summary>
	/// Checks whether the two values match.
	/// </summary>
	internal bool Matches(string a, string b)
	{
		// The result is cast directly to bool, so a null or non-bool result from the invoker
		// throws instead of returning false.
		return (bool)ResourceLoader7.GetInvoker().InvokeResult(ResourceLoader7.GetStream(),"P@83ACi+&C",new object[]{this,a,b});
	}

	/// <summary>
	/// Looks up the value.
	/// </summary>
	internal static ValueEntry LookupValue()
	{
		return (ValueEntry)ResourceLoader7.GetInvoker().InvokeResult(ResourceLoader7.GetStream(),"k@&+@Ci+&;",null);
	}

	/// <summary>
	/// Gets whether the service is enabled.
	/// </summary>
	internal static bool IsEnabled()
	{
		return (bool)ResourceLoader7.GetInvoker().InvokeResult(ResourceLoader7.GetStream(),"nR60JCi+&:",null);
	}

	/// <summary>
	/// Looks up the value for the given flag.
	/// </summary>
	internal static ValueEntry LookupValueFor(DocumentFlag flag)
	{
		// The flag is boxed into the argument array. The cast accepts null, so callers may receive
		// a null entry.
		ValueEntry entry = (ValueEntry)ResourceLoader7.GetInvoker().InvokeResult(ResourceLoader7.GetStream(),"Cgh'oCi+&9",new object[]{flag});
		return entry;
	}

	/// <summary>
	/// Gets the default value.
	/// </summary>
	internal static ValueEntry GetDefault()
	{
		return (ValueEntry)ResourceLoader7.GetInvoker().InvokeResult(ResourceLoader7.GetStream(),"H=:Q(Ci+&:",null);
	}

	/// <summary>
	/// Initializes the service.
	/// </summary>
	internal static void Initialize()
	{
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		System.IO.Stream s = ResourceLoader7.GetStream();
		invoker.Invoke(s,"b[G7%Ci+&d",null);
	}

	/// <summary>
	/// Gets the total.
	/// </summary>
	internal decimal GetTotal()
	{
		// Unboxing to decimal requires the invoker to return a boxed decimal exactly. A double or
		// int result throws.
		return (decimal)ResourceLoader7.GetInvoker().InvokeResult(ResourceLoader7.GetStream(),"$\"7RaCi+&8",new object[]{this});
	}
	
	/// <summary>
	/// Gets the balance.
	/// </summary>
	internal decimal GetBalance()
	{
		return (decimal)ResourceLoader7.GetInvoker().InvokeResult(ResourceLoader7.GetStream(),"oO2KMCi+&7",new object[]{this});
	}

	/// <summary>
	/// Refreshes the service.
	/// </summary>
	internal void Refresh()
	{
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		System.IO.Stream s = ResourceLoader7.GetStream();
		invoker.Invoke(s,".:Ht,Ci+&m",new object[]{this});
	}

	/// <summary>
	/// Checks the given subscription.
	/// </summary>
	private static bool CheckSubscription(Subscription subscription)
	{
		return (bool)ResourceLoader7.GetInvoker().InvokeResult(ResourceLoader7.GetStream(),"\\m]>hCi+&6",new object[]{subscription});
	}
	
	/// <summary>
	/// Gets the description.
	/// </summary>
	internal string GetDescription()
	{
		return (string)ResourceLoader7.GetInvoker().InvokeResult(ResourceLoader7.GetStream(),"BjkalCi+&4",new object[]{this});
	}
	
	/// <summary>
	/// Gets the details.
	/// </summary>
	internal HashRequest GetDetails()
	{
		return (HashRequest)ResourceLoader7.GetInvoker().InvokeResult(ResourceLoader7.GetStream(),"dp[!,Ci+&S",new object[]{this});
	}

	/// <summary>
	/// Shuts the service down.
	/// </summary>
	internal static void Shutdown()
	{
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		System.IO.Stream s = ResourceLoader7.GetStream();
		invoker.Invoke(s,"P$r*@Ci+&d",null);
	}

	/// <summary>
	/// Loads the initial state of an instance.
	/// </summary>
	private static void LoadState(ref PluginLoader loader, ref int firstId, ref int secondId, ref System.Collections.Generic.List<string> list)
	{
		object[] a = new object[4] { loader, firstId, secondId, list };
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		System.IO.Stream s = ResourceLoader7.GetStream();
		try
		{
			// The invoker fills the array in place. The values are copied back in the finally
			// block, so the ref arguments get whatever the array holds even if the call throws.
			invoker.Invoke(s,"_I71pCi+&Y",a);
		}
		finally
		{
			// The casts assume the invoker leaves an object of the original type in each slot. A
			// null in an int slot makes the unboxing throw, and that exception replaces any
			// exception already in flight.
			loader = (PluginLoader)a[0];
			firstId = (int)a[1];
			secondId = (int)a[2];
			list = (System.Collections.Generic.List<string>)a[3];
		}
	}

	/// <summary>
	/// Prepares the instance.
	/// </summary>
	private void Prepare()
	{
		object[] a = new object[1] { this };
		ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetStream(),"aC/h!Ci+&V",a);
	}
}
