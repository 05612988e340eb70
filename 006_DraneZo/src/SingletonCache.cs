internal sealed partial class SingletonCache : tu {
	private sealed partial class StructHolderOne<T0> : hwm<T0> where T0 : struct
	{
		/// <summary>
		/// Each value type T0 gets its own closed StructHolderOne&lt;T0&gt; type, and with it its
		/// own Instance, created once by that type's static initializer.
		/// </summary>
		internal static readonly global::SingletonCache.StructHolderOne<T0> Instance = new global::SingletonCache.StructHolderOne<T0>();
	}

	internal sealed partial class DefaultHolder : aow
	{
		/// <summary>
		/// DefaultHolder is not generic, so one shared Instance serves every caller.
		/// </summary>
		internal static readonly global::SingletonCache.DefaultHolder Instance = new global::SingletonCache.DefaultHolder();
	}

	private sealed partial class StructHolderTwo<T0> : ipe<T0> where T0 : struct
	{
		/// <summary>
		/// StructHolderTwo and StructHolderThree follow the same one-instance-per-value-type
		/// pattern over different base types.
		/// </summary>
		internal static readonly global::SingletonCache.StructHolderTwo<T0> Instance = new global::SingletonCache.StructHolderTwo<T0>();
	}

	private sealed partial class StructHolderThree<T0> : zz<T0> where T0 : struct
	{
		internal static readonly global::SingletonCache.StructHolderThree<T0> Instance = new global::SingletonCache.StructHolderThree<T0>();
	}
}
