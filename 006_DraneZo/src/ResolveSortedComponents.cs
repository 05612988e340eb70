using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class ResolveSortedComponents : ResolverBase3
{
	private readonly IBinder _binder;

	public ResolveSortedComponents(IBinder binder)
	{
		_binder = binder;
	}

	public override IEnumerable<IAttributeHolder> BindAll(Type type, object target)
	{
		// Each delegate is created on first use and cached in a static field for later calls.
		// OrderBy is stable, so holders with equal GetOrder values keep the binder's sequence, and
		// nothing runs until the result is enumerated.
		return _binder.BindAll(type, target).Where(DelegateCache.WherePredicate ?? (DelegateCache.WherePredicate = DelegateCache.Instance.Filter)).Select(DelegateCache.SelectTransform ?? (DelegateCache.SelectTransform = DelegateCache.Instance.Transform)).OrderBy(DelegateCache.SortKeySelector ?? (DelegateCache.SortKeySelector = DelegateCache.Instance.GetSortKey));
	}

	[Serializable]
	private sealed partial class DelegateCache
	{
		public static Func<IAttributeHolder, bool> WherePredicate;

		public static Func<IAttributeHolder, IAttributeHolder> SelectTransform;

		public static Func<IAttributeHolder, int> SortKeySelector;

		public static readonly DelegateCache Instance = new DelegateCache();

		internal int GetSortKey(IAttributeHolder holder)
		{
			return holder.GetOrder();
		}
	}
}
