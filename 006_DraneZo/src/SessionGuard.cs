/*
 * Forwards each operation to ResourceHost's codec, passing the shared resource stream, a fixed
 * string identifier and an object array of arguments. aeix is used where no result is read, and
 * adwz where the result is cast to the expected type. The static constructor makes one aeix call
 * before any instance exists. The instance constructor fills state, offset and count through
 * LoadState, then calls Initialize.
 */
using System.IO;

internal sealed class SessionGuard
{
	internal static SessionGuard instance;

	private exv state;

	private string name;

	private string key;

	private int offset;

	private byte[] data;

	private int count;

	public SessionGuard()
	{
		// LoadState runs first, so state, offset and count are already filled when Initialize
		// hands this to the codec.
		LoadState(ref state, ref offset, ref count);
		Initialize();
	}

	static SessionGuard()
	{
		ResourceCodec codec = ResourceHost.GetInstance();
		Stream stream = ResourceHost.GetResourceStream();
		codec.aeix(stream, "?s?lA>$G*2", null);
	}

	public static SessionGuard GetInstance()
	{
		return instance;
	}

	private static void Register(SessionGuard guard)
	{
		// The guard is wrapped in a one-element array, because the codec takes its arguments as an
		// object array.
		object[] array = new object[1] { guard };
		ResourceCodec codec = ResourceHost.GetInstance();
		Stream stream = ResourceHost.GetResourceStream();
		codec.aeix(stream, "oik[,>$G*2", array);
	}

	internal bool Verify(string first, string second)
	{
		object[] array = new object[3];
		array[0] = this;
		array[1] = first;
		array[2] = second;
		// The cast unboxes the returned object: a null result throws NullReferenceException, and a
		// non-bool result throws InvalidCastException.
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "C0OqK>$G*5", array);
	}

	internal static mkf? CreateFactory()
	{
		return (mkf)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "p01d->$G*+", null);
	}

	internal static mkf? CreateDefaultFactory()
	{
		return (mkf)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "F^&*V>$G**", null);
	}

	internal static void Startup()
	{
		ResourceCodec codec = ResourceHost.GetInstance();
		Stream stream = ResourceHost.GetResourceStream();
		codec.aeix(stream, "10\\!h>$G*2", null);
	}

	internal decimal ComputeTotal()
	{
		object[] array = new object[1] { this };
		return (decimal)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "`*6JP>$G*-", array);
	}

	internal decimal ComputeAverage()
	{
		object[] array = new object[1] { this };
		return (decimal)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "P?V9t>$G*,", array);
	}

	internal void Refresh()
	{
		object[] array = new object[1] { this };
		ResourceCodec codec = ResourceHost.GetInstance();
		Stream stream = ResourceHost.GetResourceStream();
		codec.aeix(stream, "='T!9>$G+&", array);
	}

	private static bool IsAccepted(awr item)
	{
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "?!CQ>>$G*.", new object[1] { item });
	}

	internal string Describe()
	{
		object[] array = new object[1] { this };
		return (string)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "a]i\"U>$G*.", array);
	}

	private string Format(awr item)
	{
		return (string)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "/R)Ic>$G*0", new object[2] { this, item });
	}

	internal tab GetTable()
	{
		object[] array = new object[1] { this };
		return (tab)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "=Bf$9>$G*\"", array);
	}

	private static void LoadState(ref exv state, ref int offset, ref int count)
	{
		// The ref values are boxed into the array because the codec receives only an object array.
		// Changes the codec makes land in the array, not in the caller's variables.
		object[] array = new object[3]
		{
			state,
			offset,
			count
		};
		try
		{
			ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "='T!9>$G+:", array);
		}
		finally
		{
			// This runs even when the codec call throws, so the ref parameters receive whatever
			// the array holds. The casts assume the entries still have their original types.
			state = (exv)array[0];
			offset = (int)array[1];
			count = (int)array[2];
		}
	}

	private void Initialize()
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "a]r(V>$G+<", new object[1] { this });
	}
}
