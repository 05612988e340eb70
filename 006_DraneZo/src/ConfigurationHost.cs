/*
 * Gives each member's work to the invoker returned by Host2.GetInvoker(), which runs the call
 * against Host2.GetStream(). Each call passes a fixed string identifier and an argument array.
 * Instance members pass this as the first argument, and Evaluate results are cast to the member's
 * return type. The static field holds a shared instance that GetInstance returns without creating
 * one.
 */
using System.IO;

internal sealed class ConfigurationHost
{
	internal static ConfigurationHost current;

	private ResourceHandle handle;

	private string name;

	private string value;

	private int count;

	private byte[] data;

	private int index;

	/// <summary>
	/// Initialize must run before Load so that the handle, count and index fields are filled before
	/// Load receives this.
	/// </summary>
	public ConfigurationHost()
	{
		Initialize(ref handle, ref count, ref index);
		Load();
	}

	/// <summary>
	/// Runs once, before the first use of the type, so its invoker call happens ahead of any
	/// instance or static member.
	/// </summary>
	static ConfigurationHost()
	{
		Host2.GetInvoker().Execute(Host2.GetStream(), "m[9]=R@'J%", null);
	}

	public static ConfigurationHost GetInstance()
	{
		return current;
	}

	private static void Register(ConfigurationHost a)
	{
		Host2.GetInvoker().Execute(Host2.GetStream(), "I@6_!R@'J%", new object[1] { a });
	}

	internal bool Matches(string a, string b)
	{
		return (bool)Host2.GetInvoker().Evaluate(Host2.GetStream(), "aI/ZlR@'J\"", new object[3] { this, a, b });
	}

	internal static ObjectHandle LoadHeader()
	{
		return (ObjectHandle)Host2.GetInvoker().Evaluate(Host2.GetStream(), "<10AMR@'Iq", null);
	}

	internal static ObjectHandle LoadFooter()
	{
		return (ObjectHandle)Host2.GetInvoker().Evaluate(Host2.GetStream(), "d@$VuR@'Ir", null);
	}

	internal static void Reset()
	{
		Host2.GetInvoker().Execute(Host2.GetStream(), "4IMh5R@'J%", null);
	}

	internal decimal GetBalance()
	{
		return (decimal)Host2.GetInvoker().Evaluate(Host2.GetStream(), "+dnsoR@'Io", new object[1] { this });
	}

	internal decimal GetLimit()
	{
		return (decimal)Host2.GetInvoker().Evaluate(Host2.GetStream(), "Eg`PkR@'Ip", new object[1] { this });
	}

	internal void Detach()
	{
		Host2.GetInvoker().Execute(Host2.GetStream(), "UR@aGR@'J,", new object[1] { this });
	}

	private static bool IsValid(ItemKey a)
	{
		return (bool)Host2.GetInvoker().Evaluate(Host2.GetStream(), "\\=&t\\R@'J!", new object[1] { a });
	}

	internal string GetName()
	{
		return (string)Host2.GetInvoker().Evaluate(Host2.GetStream(), ",ak9rR@'J!", new object[1] { this });
	}

	private string GetValue(ItemKey a)
	{
		return (string)Host2.GetInvoker().Evaluate(Host2.GetStream(), "$^mWYR@'It", new object[2] { this, a });
	}

	internal RecordSet GetRecords()
	{
		return (RecordSet)Host2.GetInvoker().Evaluate(Host2.GetStream(), "\\!`k[R@'JU", new object[1] { this });
	}

	/// <summary>
	/// The ref values are boxed into an array that the invoker can replace in place. The finally
	/// block copies the array back into the caller's variables even if Execute throws.
	/// </summary>
	private static void Initialize(ref ResourceHandle a, ref int b, ref int c)
	{
		object[] array = new object[3] { a, b, c };
		ResourceInvoker invoker = Host2.GetInvoker();
		Stream stream = Host2.GetStream();
		try
		{
			invoker.Execute(stream, "XdG`PR@'IU", array);
		}
		finally
		{
			a = (ResourceHandle)array[0];
			b = (int)array[1];
			c = (int)array[2];
		}
	}

	private void Load()
	{
		Host2.GetInvoker().Execute(Host2.GetStream(), "?'q7UR@'IS", new object[1] { this });
	}
}
