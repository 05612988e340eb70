/*
 * Abstract base holding a growable list of OptionalLength items and a nullable flag that can be
 * set once. HasMultiple is true from two items up.
 */
using System;
using System.Collections.Generic;

internal abstract class ItemContainer {
	protected bool? flag;
	protected readonly List<OptionalLength> items = new List<OptionalLength>();
	protected ItemContainer() {
	}
	/// <summary>
	/// A second call always throws, even with the same value.
	/// </summary>
	internal void SetFlag(bool value) {
		if ((flag==null)) {
			flag = value;
			return;
		}
		throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069050623), flag.Value.ToString()));
	}
	public void Add(OptionalLength item) {
		items.Add(item);
	}
	public int GetCount() {
		return items.Count;
	}
	public bool HasMultiple() {
		return items.Count>=2;
	}
}
