/*
 * Reads properties from a primary declaration, but takes a fixed set of ids from an override
 * declaration whenever that declaration has an entry. That set is a shared, sorted id array built
 * once for all instances.
 */
using System;
using System.Linq;

internal sealed partial class UnionLookup : CssStyleDeclaration
{
	private static int[] overriddenIds;

	private CssStyleDeclaration primary;

	private CssStyleDeclaration overrides;

	private static readonly object SyncRoot = new object();

	public UnionLookup(CssStyleDeclaration primaryDeclaration, CssStyleDeclaration overrideDeclaration)
		: base(primaryDeclaration.dunk)
	{
		EnsureOverriddenIds();
		primary = primaryDeclaration;
		overrides = overrideDeclaration;
	}

	public override CssValue3 GetValueById(int id)
	{
		// A listed id without an entry in overrides still falls back to primary.
		if (Array.BinarySearch(overriddenIds, id) >= 0 && overrides.FindEntryById(id) != null)
		{
			return overrides.GetValueById(id);
		}
		return primary.GetValueById(id);
	}

	internal override NodeState __nade7c629b3a50b968ddf0daa(int id)
	{
		return overrides.FindEntryById(id);
	}

	private void EnsureOverriddenIds()
	{
		if (overriddenIds == null)
		{
			object syncRoot = SyncRoot;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
				if (overriddenIds == null)
				{
					// Ids come from both crhv and crhw, deduplicated and mapped through dunk.eipk.
					// They are then sorted, since lookups use Array.BinarySearch. The check is
					// repeated under the lock so concurrent first constructions build the array
					// only once.
					System.Threading.Interlocked.Exchange(ref overriddenIds, crhv().Concat(crhw()).Distinct().Select<ValueKind2, int>(dunk.eipk)
						.OrderBy((int x) => x)
						.ToArray());
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(syncRoot);
				}
			}
		}
	}
}
