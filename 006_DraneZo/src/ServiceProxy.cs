/*
 * Forwards every call to an invoker obtained from ResourceHost. Each method fetches a stream from
 * ResourceHost.ayuq() and passes it to the invoker with a fixed key string and an argument array.
 * Calls without a result use heeh; calls with one use hejb and cast what comes back. Instance
 * methods put this first in the array. Construction fills the fields through InitializeFields and
 * then runs Initialize. The static constructor makes one heeh call before the type is first used.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ServiceProxy
{
	internal static ServiceProxy instance;

	private yfy settings;

	private string name;

	private string description;

	private int count;

	private int limit;

	private readonly List<string> entries;

	public ServiceProxy()
	{
		// The fields are filled before Initialize receives this. entries is readonly, but it may
		// still be passed by ref here because this is the constructor.
		InitializeFields(ref settings, ref count, ref limit, ref entries);
		Initialize();
	}

	static ServiceProxy()
	{
		Stream obj = ResourceHost.ayuq();
		string text = "8`T!riS`_r";
		ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().heeh(obj, text, null);
	}

	public static ServiceProxy GetInstance()
	{
		// Returns the static field as it stands, which is null until something assigns it.
		return instance;
	}

	private static void Attach(ServiceProxy proxy)
	{
		Stream obj = ResourceHost.ayuq();
		string text = "NoT<biS`_s";
		object[] array = new object[1] { proxy };
		ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().heeh(obj, text, array);
	}

	internal bool CheckEntry(string key, string value)
	{
		Stream Object = ResourceHost.ayuq();
		string Text = "+62PHiS`_s";
		object[] Args = new object[3] { this, key, value };
		// The result is unboxed to bool, so a null or non-bool return throws rather than yielding
		// false.
		return (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(Object, Text, Args);
	}

	internal static cpv CreateSettings()
	{
		Stream stream = ResourceHost.ayuq();
		string name = "j5]=biS``&";
		// The (cpv) cast lets a null return stay null, while any other type throws
		// InvalidCastException.
		return (cpv)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(stream, name, null);
	}

	internal static bool IsEnabled()
	{
		Stream stream = ResourceHost.ayuq();
		string name = "p#G5tiS``+";
		return (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(stream, name, null);
	}

	internal static cpv CreateHandle()
	{
		Stream stream = ResourceHost.ayuq();
		string name = "Cua^@iS``&";
		return (cpv)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(stream, name, null);
	}

	internal static void Reset()
	{
		Stream obj = ResourceHost.ayuq();
		string text = "5NCqhiS`_r";
		ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().heeh(obj, text, null);
	}

	internal decimal ComputeTotal()
	{
		Stream Object = ResourceHost.ayuq();
		string Text = "\\)ZZ6iS``,";
		object[] Args = new object[1] { this };
		return (decimal)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(Object, Text, Args);
	}

	internal decimal ComputeRatio()
	{
		Stream Object = ResourceHost.ayuq();
		string Text = "B]J:<iS``)";
		object[] Args = new object[1] { this };
		return (decimal)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(Object, Text, Args);
	}

	internal void Refresh()
	{
		Stream obj = ResourceHost.ayuq();
		string text = "P2k`fiS``X";
		object[] array = new object[1] { this };
		ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().heeh(obj, text, array);
	}

	private static bool Matches(hj item)
	{
		Stream Object = ResourceHost.ayuq();
		string Text = "-KF:OiS``*";
		object[] Args = new object[1] { item };
		return (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(Object, Text, Args);
	}

	internal string GetName()
	{
		Stream Object = ResourceHost.ayuq();
		string Text = "3ofDciS``/";
		object[] Args = new object[1] { this };
		return (string)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(Object, Text, Args);
	}

	internal arf GetDefinition()
	{
		Stream Object = ResourceHost.ayuq();
		string Text = "FlVZIiS``-";
		object[] Args = new object[1] { this };
		return (arf)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(Object, Text, Args);
	}

	internal static void Flush()
	{
		Stream obj = ResourceHost.ayuq();
		string text = "e`5iTiS`_s";
		ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().heeh(obj, text, null);
	}

	private static void InitializeFields(ref yfy settings, ref int count, ref int limit, ref List<string> entries)
	{
		// The values are boxed into the array, so the invoker can change the fields only by
		// replacing array elements.
		object[] Args = new object[4] { settings, count, limit, entries };
		ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
		Stream Object = ResourceHost.ayuq();
		try
		{
			invoker.heeh(Object, "$0142iS``L", Args);
		}
		finally
		{
			// These copies run in finally, so whatever the array holds reaches the ref fields even
			// when the call throws; a cast that fails here replaces the original exception.
			settings = (yfy)Args[0];
			count = (int)Args[1];
			limit = (int)Args[2];
			entries = (List<string>)Args[3];
		}
	}

	private void Initialize()
	{
		Stream Object = ResourceHost.ayuq();
		string Text = "3ofDciS``O";
		object[] Args = new object[1] { this };
		ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().heeh(Object, Text, Args);
	}
}
