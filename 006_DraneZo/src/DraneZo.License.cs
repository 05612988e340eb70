using System.Collections.Generic;

/// <summary>
/// Every member except field loading forwards to a routine in ResourceHost's body stream, chosen by
/// its string key. The keys must stay exactly as written.
/// </summary>
internal sealed class RemoteInvoker {
	internal static RemoteInvoker Current;

	private InvokeState state;

	private string primaryName;

	private string secondaryName;

	private int counter;

	private int limit;

	private readonly List<string> entries;

	private static readonly Dictionary<string, HashAlgorithmKind2> catalogs;

	/// <summary>
	/// State is loaded before Initialize, so Initialize sees the loaded counter, limit and entries.
	/// </summary>
	public RemoteInvoker() {
		LoadState(ref state, ref counter, ref limit, ref entries);
		Initialize();
	}

	/// <summary>
	/// Runs one routine before any instance is created or any static member is used.
	/// </summary>
	static RemoteInvoker() {
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetBodyStream(), "To+hgMi*@@", null);
	}

	/// <summary>
	/// Returns the static field as it stands, which is null until something assigns Current.
	/// </summary>
	public static RemoteInvoker GetCurrent() {
		return Current;
	}

	private static void Activate(RemoteInvoker invoker) {
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetBodyStream(), "Oc,3XMi*A7", new object[1] { invoker });
	}

	internal bool CheckAccess(string namespaceName, string className) {
		// The result is cast to bool, so a null or non-bool result throws.
		return (bool)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetBodyStream(), "=Gr/tMi*A:", new object[3] { this, namespaceName, className });
	}

	internal static ResultValue GetCatalog() {
		return (ResultValue)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetBodyStream(), "_2F;3Mi*?/", null);
	}

	internal static bool IsReady() {
		return (bool)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetBodyStream(), "15h-NMi*?3", null);
	}

	internal static ResultValue GetCatalogFor(HashAlgorithmKind2 fprovider) {
		return (ResultValue)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetBodyStream(), "[#9p&Mi*?&", new object[1] { fprovider });
	}

	internal static ResultValue GetDefaultCatalog() {
		return (ResultValue)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetBodyStream(), "*K,o9Mi*?1", null);
	}

	internal static void Reset() {
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetBodyStream(), ",`7S?Mi*@@", null);
	}

	internal decimal ComputeScale() {
		return (decimal)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetBodyStream(), "5)YDZMi*?;", new object[1] { this });
	}

	internal decimal ComputeOffset() {
		return (decimal)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetBodyStream(), ";i?WoMi*?=", new object[1] { this });
	}

	internal void Flush() {
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetBodyStream(), "&rM[-Mi*@%", new object[1] { this });
	}

	private static bool CheckTarget(TargetObject target) {
		return (bool)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetBodyStream(), "SVrJdMi*?O", new object[1] { target });
	}

	internal string GetLabel() {
		return (string)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetBodyStream(), "To4nhMi*?P", new object[1] { this });
	}

	internal ElementValue GetElement() {
		return (ElementValue)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetBodyStream(), ":lC<lMi*?Q", new object[1] { this });
	}

	internal static void Clear() {
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetBodyStream(), "r/-JmMi*@1", null);
	}

	/// <summary>
	/// Values go out in an array and are read back in finally. The fields therefore take whatever
	/// the routine left, even if it throws, and a wrong type in any slot makes the casts throw.
	/// </summary>
	private static void LoadState(ref InvokeState p0, ref int p1, ref int p2, ref List<string> p3) {
		object[] array = new object[4];
		array[0] = p0;
		array[1] = p1;
		array[2] = p2;
		array[3] = p3;
		try {
			ResourceHost.GetInvoker().Invoke(ResourceHost.GetBodyStream(), "\\VcB*Mi*?4", array);
		} finally {
			p0 = (InvokeState)array[0];
			p1 = (int)array[1];
			p2 = (int)array[2];
			p3 = (List<string>)array[3];
		}
	}

	private void Initialize() {
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetBodyStream(), "M2I:OMi*@+", new object[1] { this });
	}
}
