/*
 * Reads and edits the CssClassList entry of a wrapped AttributeCollection, found by a
 * case-insensitive key match. FindClassList is the shared lookup and converts a plain entry into a
 * CssClassList in place, so reads as well as writes can change the collection. Being a struct
 * whose only field is a reference, every copy works on the same collection.
 */
using System;
using System.Collections.Generic;

internal struct AttributeSet {
	private readonly AttributeCollection attributes;
	internal AttributeSet(AttributeCollection attributes) {
		this.attributes = attributes;
	}
	/// <summary>
	/// Only the first matching entry is examined. A plain entry is removed and, unless its text is
	/// blank, reinserted at the same index as a CssClassList built from that text. A blank entry is
	/// dropped and null is returned.
	/// </summary>
	private CssClassList FindClassList() {
		CssClassList classList = null;
		for (int i = 0; i<attributes.Count; i++) {
			INamedValue entry = attributes[i];
			if (entry.GetKey().Equals(StringResolver.bsm(-1069097494), StringComparison.OrdinalIgnoreCase)) {
				classList = entry as CssClassList;
				if (classList!=null) {
					break;
				}
				attributes.RemoveAt(i);
				if (StringHelpers.IsBlank(entry.__neff3ce5aaf12129c92b7d90b())) {
					classList = null;
					break;
				}
				classList = new CssClassList(entry.__neff3ce5aaf12129c92b7d90b(), false);
				attributes.Insert(i, classList);
				break;
			}
		}
		return classList;
	}
	public CssClassList GetEntry() {
		return FindClassList();
	}
	/// <summary>
	/// Puts the new list at the old entry's position, or appends it when there was none. Passing
	/// null only removes the existing entry.
	/// </summary>
	public void SetEntry(CssClassList classList) {
		int index = -1;
		for (int i = 0; i<attributes.Count; i++) {
			if (attributes[i].GetKey().Equals(StringResolver.bsm(-1069097494), StringComparison.OrdinalIgnoreCase)) {
				index = i;
				attributes.RemoveAt(i);
				break;
			}
		}
		if (classList!=null) {
			if (index>-1) {
				attributes.Insert(index, classList);
				return;
			}
			attributes.Add(classList);
		}
	}
	public string GetValue(bool throwIfMissing) {
		CssClassList classList = FindClassList();
		if (classList==null) {
			if (!throwIfMissing) {
				return null;
			}
			throw new KeyNotFoundException(StringResolver.bsm(-1069097811));
		}
		return classList.__neff3ce5aaf12129c92b7d90b();
	}
	/// <summary>
	/// Returns the first class not in excluded. It tells apart three failures: no entry, an entry
	/// with no classes, and every class excluded. Each throws when throwIfMissing is set and
	/// otherwise returns null.
	/// </summary>
	public string GetValue(bool throwIfMissing, string[] excluded) {
		CssClassList classList = FindClassList();
		if (classList==null) {
			if (throwIfMissing) {
				throw new InvalidOperationException(StringResolver.bsm(-1069097979));
			}
			return null;
		}
		if (classList.GetClassCount()==0) {
			if (throwIfMissing) {
				throw new InvalidOperationException(StringResolver.bsm(-1069096999));
			}
			return null;
		}
		string className = classList.FirstClassNotIn(false, excluded);
		if (className==null) {
			if (throwIfMissing) {
				throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069097055), classList.GetClassCount()));
			}
			return null;
		}
		return className;
	}
	public bool Contains(string className) {
		if (StringHelpers.IsBlank(className)) {
			throw new ArgumentException(StringResolver.bsm(-1069097211), StringResolver.bsm(-1069097153));
		}
		CssClassList classList = FindClassList();
		if (classList==null) {
			return false;
		}
		return classList.ContainsClass(className);
	}
	/// <summary>
	/// Creating a fresh list counts as an addition and returns true. Otherwise the result of
	/// AddClass is passed through.
	/// </summary>
	public bool SetValue(string className) {
		if (StringHelpers.IsBlank(className)) {
			throw new ArgumentException(string.Format(StringResolver.bsm(-1069097164), className), StringResolver.bsm(-1069097248));
		}
		CssClassList classList = FindClassList();
		if (classList==null) {
			SetEntry(new CssClassList(className, false));
			return true;
		}
		return classList.AddClass(className);
	}
	/// <summary>
	/// Removes only the first match, without converting it, and reports whether anything was
	/// removed.
	/// </summary>
	public bool RemoveEntry() {
		for (int i = 0; i<attributes.Count; i++) {
			if (attributes[i].GetKey().Equals(StringResolver.bsm(-1069097494), StringComparison.OrdinalIgnoreCase)) {
				attributes.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
