/*
 * Keeps a document's form streams as a collection with two parallel views: a 1-based list in order
 * and a name map. Each entry holds either a raw IContentStream2 or an XForm wrapper, and the
 * indexers swap the raw stream for a wrapper the first time it is read, in both views. Deleting a
 * form also removes the Do operators that name it from the resource contents, and its entry in the
 * underlying forms collection. FreeMemory turns wrappers back into raw streams, so the next read
 * wraps them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo;

public sealed class XFormCollection : ICollection<XForm>, IEnumerable<XForm>, IEnumerable, IMemoryFreeable
{
	/// <summary>
	/// Reads the shared formList by position. An entry that is not yet an XForm is fetched through
	/// the owner's 1-based indexer, so enumerating also stores wrappers in the list.
	/// </summary>
	private sealed class XFormEnumerator : IEnumerator<XForm>, IDisposable, IEnumerator
	{
		private readonly List<object> items;

		private readonly XFormCollection collection;

		private int position = -1;

		public bool MoveNext()
		{
			position = position + 1;
			return position < items.Count;
		}

		public void Reset()
		{
			position = -1;
		}

		object IEnumerator.Current
		{
			get
			{
				return Current;
			}
		}

		public XForm Current
		{
			get
			{
				XForm result = items[position] as XForm;
				if (result == null)
				{
					// The indexer counts from 1, so position 0 is read as collection[1].
					result = collection[position + 1];
				}
				return result;
			}
		}

		public void Dispose()
		{
		}

		public XFormEnumerator(XFormCollection owner, List<object> list)
		{
			items = list;
			collection = owner;
		}
	}

	/// <summary>
	/// Holds the same object as the matching formList entry, either a raw stream or its XForm, so
	/// the two views can be compared by resolved stream.
	/// </summary>
	private readonly DefaultDictionary<string, object> formsByName;

	private readonly object syncRoot = new object();

	internal Resources resources;

	private readonly INamedObjectCollection forms;

	private readonly List<object> formList;

	public int Count
	{
		get
		{
			return formList.Count;
		}
	}

	public bool IsSynchronized => false;

	public object SyncRoot
	{
		get
		{
			return syncRoot;
		}
	}

	public bool IsReadOnly => false;

	internal XFormCollection(Resources resources, INamedObjectCollection forms)
	{
		this.resources = resources;
		this.forms = forms;
		formList = new List<object>();
		formsByName = new DefaultDictionary<string, object>();
		// Only keys whose settings have a Subtype of "Form" are loaded (see RegisterForm). Other
		// entries in forms are ignored.
		if (forms != null)
		{
			foreach (string item in forms.GetKeys())
			{
				RegisterForm(item);
			}
		}
	}

	internal void AddFormStream(string name, IContentStream2 stream)
	{
		forms.Add(name, stream);
	}

	public void Add(XForm item)
	{
		string text = item.Name;
		if (text == null)
		{
			// Assigning the name to the item means Contains and Remove can later find it by that
			// name.
			text = GenerateUniqueName();
			item.Name = text;
		}
		forms.Add(text, item.FormStream);
		formsByName[text] = item;
		formList.Add(item);
	}

	/// <summary>
	/// index is 1-based. For example, with 3 forms, Delete(3) removes formList[2] and Delete(4)
	/// throws.
	/// </summary>
	public void Delete(int index)
	{
		if (index < 1 || index > Count)
		{
			throw new ArgumentException("Value of the index must be > 0 and < number of field in the page");
		}
		string text = null;
		index--;
		// Finds the key by comparing underlying streams, because the map and the list may hold
		// different wrappers or raw streams for the same form.
		foreach (string key in formsByName.Keys)
		{
			if (ResolveStream(formsByName[key]) == ResolveStream(formList[index]))
			{
				text = key;
				break;
			}
		}
		if (text == null)
		{
			throw new ArgumentException("Not found XForm!!!");
		}
		// Removes every Do operator that draws this form by name, so the page content stops
		// referring to it before it is removed.
		if (resources.GetContents() != null)
		{
			OperatorSelector operatorSelector = new OperatorSelector(new Do(text));
			resources.GetContents().Accept(operatorSelector);
			foreach (Operator selected in operatorSelector.Selected)
			{
				resources.GetContents().Delete(selected.Index);
			}
		}
		IContentStream2 stream = forms[text] as IContentStream2;
		forms.GetStyle().Remove(stream);
		forms.RemoveKey(text);
		formList.RemoveAt(index);
		formsByName.Remove(text);
	}

	public void Delete()
	{
		// Always removes the first entry, because each Delete(1) shifts the remaining entries down
		// by one.
		while (Count > 0)
		{
			Delete(1);
		}
	}

	private static IContentStream2 ResolveStream(object value)
	{
		XForm xForm = value as XForm;
		if (xForm != null)
		{
			return xForm.FormStream;
		}
		return value as IContentStream2;
	}

	/// <summary>
	/// Wraps a raw stream lazily. It finds the key whose value is the stream itself or an XForm
	/// over it, then stores one wrapper in both the list and the map.
	/// </summary>
	private XForm GetFormByIndex(int index)
	{
		XForm xForm = null;
		IContentStream2 stream = null;
		if (index < 1 || index > formList.Count)
		{
			throw new ArgumentException("Value of the index is incorrect!");
		}
		index--;
		xForm = formList[index] as XForm;
		if (xForm != null)
		{
			return xForm;
		}
		stream = formList[index] as IContentStream2;
		string text = null;
		foreach (string key in formsByName.Keys)
		{
			if (formsByName[key] == stream)
			{
				text = key;
				break;
			}
			xForm = formsByName[key] as XForm;
			if (xForm == null)
			{
				continue;
			}
			if (xForm.FormStream == stream)
			{
				text = key;
				break;
			}
			// Clears the candidate so that a non-matching XForm seen during the loop is not taken
			// as the result.
			xForm = null;
		}
		if (xForm == null)
		{
			xForm = new XForm(stream);
			xForm.SetCollection(this);
		}
		formList[index] = xForm;
		formsByName[text] = xForm;
		if (xForm.Name == null)
		{
			xForm.Name = text;
		}
		return xForm;
	}

	internal XForm GetFormByName(string name)
	{
		if (formsByName[name] == null)
		{
			return null;
		}
		XForm xForm = formsByName[name] as XForm;
		if (xForm == null)
		{
			xForm = new XForm(formsByName[name] as IContentStream2);
			xForm.SetCollection(this);
			formsByName[name] = xForm;
		}
		return xForm;
	}

	public void CopyTo(XForm[] array, int index)
	{
		// Enumerating wraps every entry, so the array receives XForm objects and never raw
		// streams. Slots are filled from index onward.
		foreach (XForm item in this)
		{
			array.SetValue(item, index++);
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return new XFormEnumerator(this, formList);
	}

	public IEnumerator<XForm> GetEnumerator()
	{
		return new XFormEnumerator(this, formList);
	}

	public void Delete(string name)
	{
		for (int num = 0; num < formList.Count; num++)
		{
			// Matches by resolved stream, so the entry is found whether it was stored raw or as a
			// wrapper.
			if (ResolveStream(formList[num]) == ResolveStream(formsByName[name]))
			{
				formList.RemoveAt(num);
				break;
			}
		}
		formsByName.Remove(name);
		if (resources.GetContents() != null)
		{
			OperatorSelector operatorSelector = new OperatorSelector(new Do(name));
			resources.GetContents().Accept(operatorSelector);
			foreach (Operator selected in operatorSelector.Selected)
			{
				resources.GetContents().Delete(selected.Index);
			}
		}
		forms.RemoveKey(name);
	}

	public DraneZo.XForm this[int index] => GetFormByIndex(index);

	public DraneZo.XForm this[string name] => GetFormByName(name);

	private string GenerateUniqueName()
	{
		// Starts at the current count and steps upward, trying up to key count plus one names. For
		// example, with 2 forms it tries "XForm2", and if that is taken by either map it tries
		// "XForm3".
		int num = formsByName.Count;
		INamedObjectCollection objectCollection = GetForms();
		string text = string.Empty;
		for (int i = 0; i <= objectCollection.GetKeys().Count; i++)
		{
			text = "XForm" + num;
			if (!formsByName.ContainsKey(text) && !objectCollection.ContainsKey(text))
			{
				break;
			}
			num++;
		}
		return text;
	}

	private void RegisterForm(string name)
	{
		INamedObjectCollection objectCollection = GetForms();
		IBranchNode node = objectCollection.GetItem(name).GetSettings();
		if (node != null)
		{
			// The settings node is treated as a named collection, and only a Subtype whose value
			// is exactly "Form" makes the stream count as a form.
			IDocumentObject subtype = ((INamedObjectCollection)node).GetItem("Subtype");
			if (subtype != null && subtype.GetAttributes() != null)
			{
				if (subtype.GetAttributes().GetValue() == "Form")
				{
					// The list entry and the map value are the same raw object, so later lazy
					// wrapping can find the key by reference.
					formList.Add(objectCollection[name]);
					formsByName.Add(name, formList[formList.Count - 1]);
				}
			}
		}
	}

	private INamedObjectCollection GetForms()
	{
		return forms;
	}

	public string GetFormName(XForm form)
	{
		foreach (string key in GetForms().GetKeys())
		{
			IDocumentObject entry = GetForms()[key];
			// Returns the first key whose document length equals the form stream's length. Entries
			// with no document are skipped, and null is returned when nothing matches.
			if (entry.GetDocument() == null || entry.GetDocument().GetLength() != form.FormStream.GetLength())
			{
				continue;
			}
			return key;
		}
		return null;
	}

	internal bool IsFormStream(string name)
	{
		if (GetForms() == null)
		{
			return false;
		}
		if (name == null)
		{
			return false;
		}
		if (!GetForms().ContainsKey(name))
		{
			return false;
		}
		INamedObjectCollection dictionary = GetForms()[name].GetDictionary();
		if (dictionary == null)
		{
			return false;
		}
		if (!dictionary.ContainsKey("Subtype"))
		{
			return false;
		}
		ITextBlock subtype = dictionary["Subtype"].GetAttributes();
		if (subtype == null)
		{
			return false;
		}
		return subtype.GetValue() == "Form";
	}

	public void Clear()
	{
		Delete();
	}

	public bool Contains(XForm item)
	{
		if (item == null)
		{
			return false;
		}
		if (item.Name == null)
		{
			return false;
		}
		// Membership is checked only by name, so a different XForm with the same name also counts
		// as present.
		return formsByName.ContainsKey(item.Name);
	}

	public bool Remove(XForm item)
	{
		if (Contains(item))
		{
			Delete(item.Name);
			return true;
		}
		return false;
	}

	public void FreeMemory()
	{
		XForm xForm = null;
		for (int i = 0; i < formList.Count; i++)
		{
			xForm = formList[i] as XForm;
			if (xForm != null)
			{
				// Puts the raw stream back in place of the wrapper before disposing it, so a later
				// indexer call builds a fresh XForm.
				formList[i] = xForm.FormStream;
				xForm.Dispose();
			}
		}
		// The keys are copied first because the loop replaces map values while walking them.
		foreach (string item in new List<string>(formsByName.Keys))
		{
			XForm xForm2 = formsByName[item] as XForm;
			if (xForm2 != null)
			{
				formsByName[item] = xForm2.FormStream;
				xForm2.Dispose();
			}
		}
	}
}
