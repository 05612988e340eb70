/*
 * Owns an OptionStore, either supplied or newly created, and exposes the store and its value map
 * to internal code through the nested OptionAccess helpers. GetFlag answers null unless a subclass
 * overrides it.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal abstract class OptionHolder
{
	/// <summary>
	/// Readonly, so the store chosen at construction stays fixed for the holder's lifetime.
	/// </summary>
	private readonly OptionStore  store;

	[Priority(PriorityLevel.None)]
	internal OptionHolder(OptionStore  a)
	{
		store = a;
	}

	public OptionHolder()
	{
		store = new OptionStore();
	}

	internal static class OptionAccess
	{
		public   static System.Collections.Generic.IDictionary<PropertyKey2,object>GetOptions(OptionHolder  a)
		{
			return OptionStore.StoreAccess.GetValues(a.store);
		}
		public   static bool? ReadFlag(OptionHolder  a)
		{
			return a.GetFlag();
		}
		public   static  void  SetOptions(OptionHolder  a, System.Collections.Generic.IDictionary<PropertyKey2 ,object>  b)
		{
			OptionStore.StoreAccess.SetValues(a.store, b);
		}
		public   static OptionStore GetStore(OptionHolder  a)
		{
			return a.store;
		}
	}
	internal virtual bool? GetFlag()
	{
		return default(bool? );
	}
}
