/*
 * Read-only view over a list of coverage-table lists, paired with a RemapTable and an IndexMap
 * that only this class can set. Callers read it by count, by index or as an array.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ElementList5 : FieldBase {
	private List<ElementList2<CoverageTable>> items;

	private RemapTable remapTable;

	private IndexMap indexMap;

	internal RemapTable GetOwner() {
		return remapTable;
	}

	private void SetOwner(RemapTable A_1) {
		remapTable = A_1;
	}

	internal IndexMap GetContext() {
		return indexMap;
	}

	private void SetContext(IndexMap A_1) {
		indexMap = A_1;
	}

	internal int GetCount() {
		return items.Count;
	}

	[IndexerName("hlnr")]
	internal ElementList2<CoverageTable> this[int A_1] {
		get {
			return items[A_1];
		}
	}

	/// <summary>
	/// Returns a new array, so changing it leaves the list alone, but the elements are shared.
	/// </summary>
	internal ElementList2<CoverageTable>[] ToArray() {
		return items.ToArray();
	}

	[SpecialName]
	internal override string GetLabel() {
		return StringTable5.Lookup(-844789028);
	}
}
