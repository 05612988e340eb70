/*
 * Wrapper whose members, apart from GetInstance, forward to the EntryTableFactory from
 * ResourceLoader.GetInstance(). Each call passes a newly opened resource stream, a string key and
 * an object array of arguments, and InvokeFunc results are cast to the expected type. The static
 * constructor makes one such call before any use. The instance constructor fills the private
 * fields through Initialize and then calls Load. Instance methods pass this as the first argument.
 */
using System;
using System.IO;

[ReflectionSkip]
internal sealed class ServiceProxy
{
	internal static ServiceProxy Instance;

	private DefaultMarker marker;
	private string label;
	private string owner;
	private string token;
	private bool active;
	private int first;
	private int second;

	public ServiceProxy()
	{
			// Initialize runs before Load, so Load receives an object whose marker, token and both
			// ints are already filled in.
			Initialize(ref marker, ref token, ref first, ref second);
			Load();
	}

	static ServiceProxy()
	{
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "i.lu>JqJRV", null);
	}

	public static ServiceProxy GetInstance()
	{
			// Returns whatever is stored in the static Instance field, null until it is assigned.
			return Instance;
	}

	private static void Register(ServiceProxy proxy)
	{
			// The proxy is wrapped in a one-element array as the only argument.
			object[] args = new object[1];
			args[0] = proxy;
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "R\"p?KJqJT6", args);
	}
	internal bool Verify(string first, string second)
	{
			object[] args = new object[3];
			args[0] = this;
			args[1] = first;
			args[2] = second;
			// The boxed result is unboxed by the cast, so a null or non-bool result throws.
			return (bool)ResourceLoader.GetInstance().InvokeFunc(ResourceLoader.OpenResourceStream(), "", args);
	}
	internal void Release()
	{
			object[] args = new object[1];
			args[0] = this;
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "\",DP`JqJUE", args);
	}

	internal static ProxySettings GetDefaults()
	{
		return (ProxySettings)ResourceLoader.GetInstance().InvokeFunc(ResourceLoader.OpenResourceStream(), "M2-b<JqJTW", null);
	}

	internal static ProxySettings GetOverrides()
	{
		return (ProxySettings)ResourceLoader.GetInstance().InvokeFunc(ResourceLoader.OpenResourceStream(), ";MTpZJqJT[", null);
	}

	internal static void ResetState()
	{
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "5_k#HJqJT1", null);
	}
	internal decimal GetBalance()
	{
			object[] args = new object[1];
			args[0] = this;
			// A null or non-decimal result makes this unboxing cast throw.
			return (decimal)ResourceLoader.GetInstance().InvokeFunc(ResourceLoader.OpenResourceStream(), "", args);
	}
	internal decimal GetTotal()
	{
			object[] args = new object[1];
			args[0] = this;
			return (decimal)ResourceLoader.GetInstance().InvokeFunc(ResourceLoader.OpenResourceStream(), "", args);
	}
	internal void Refresh()
	{
			object[] args = new object[1];
			args[0] = this;
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "`eT5$JqJUK", args);
	}

	private static bool CheckSubscription(UserSubscription subscription)
	{
			object[] args = new object[1];
			args[0] = subscription;
		return (bool)ResourceLoader.GetInstance().InvokeFunc(ResourceLoader.OpenResourceStream(), "", args);
	}
	internal string GetLabel()
	{
			object[] args = new object[1];
			args[0] = this;
		return (string)ResourceLoader.GetInstance().InvokeFunc(ResourceLoader.OpenResourceStream(), "", args);
	}
	internal ConnectionEntry GetOwner()
	{
			object[] args = new object[1];
			args[0] = this;
		return (ConnectionEntry)ResourceLoader.GetInstance().InvokeFunc(ResourceLoader.OpenResourceStream(), "", args);
	}
	private static void Initialize(ref DefaultMarker marker, ref System.String text, ref int firstValue, ref int secondValue)
	{
			object[] args = new object[4];
			args[0] = marker;
			args[1] = text;
			args[2] = firstValue;
			args[3] = secondValue;
			EntryTableFactory factory = ResourceLoader.GetInstance();
			Stream stream = ResourceLoader.OpenResourceStream();
			// Values are copied back in finally, so the ref parameters take whatever the call left
			// in args, even when it throws.
			try
			{
				factory.Invoke(stream, "", args);
			}
			finally
			{
				marker = (DefaultMarker)args[0];
				text = (string)args[1];
				firstValue = (int)args[2];
				secondValue = (int)args[3];
			}
	}
	private void Load()
	{
			object[] args = new object[1];
			args[0] = this;
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "MMHk=JqJUF", args);
	}
}
