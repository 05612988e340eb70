/*
 * Wraps a form element and hands out field adapters for its controls. Static factories build the
 * wrapper around a new form, a form picked by index, or one found by selector. Lookup builds each
 * adapter the first time it sees an element, choosing the adapter by tag name, and caches it per
 * element. Indexers, the enumerator and AddElement all go through that cache, so one control keeps
 * yielding the same adapter object until Dispose clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)][Scope(ElementKind.Form)]internal sealed partial class FormControlCollection : IEnumerable<FieldDescriptor2>, IEnumerable, IDisposable
{
	private FormElement2 form;
	/// <summary>
	/// Holds one adapter per DOM element. Entries live until Dispose, so state held by an adapter
	/// survives repeated lookups.
	/// </summary>
	private Dictionary<Element6, FieldDescriptor2> cache = new Dictionary<Element6, FieldDescriptor2>();
	private FormControlCollection(FormElement2 form)
	{
		this.form = form;
	}
	/// <summary>
	/// Maps each adapter type that AddElement accepts to the tag its element is created with. These
	/// are the same tags Lookup compares, so a created element comes back as the requested adapter
	/// type.
	/// </summary>
	private static readonly Dictionary<Type, NullableText> tagNames = new Dictionary<Type, NullableText>{{ typeof(FormInputBinding), Config2.ActionKeys.ActionKey092 }, { typeof(OptionsAdapter), Config2.ActionKeys.ActionKey094 }, { typeof(OptionElementAdapter), Config2.ActionKeys.ActionKey097 }, { typeof(AttributeAdapter), Config2.ActionKeys.ActionKey098 }, { typeof(ParameterAdapter), Config2.ActionKeys.ActionKey093 }};
	public static FormControlCollection FromDocument(Document8 document)
	{
		// The element is created by the document and cast to a form, but it is not appended
		// anywhere here.
		return Wrap((FormElement2)(object)document.CreateElement(StringDecoder2.GetString(1580490032)));
	}
	public static FormControlCollection Wrap(FormElement2 form)
	{
		return new FormControlCollection(form);
	}
	public static FormControlCollection WrapAt(Document8 document, int index)
	{
		HtmlCollection forms = document.Forms;
		// Accepts only indexes from 0 to Length-1. For example, with two forms an index of 2
		// throws before the collection is indexed.
		if (index < 0 || index >= forms.Length)
		{
			ThrowHelper.ThrowError1();
		}
		return Wrap((FormElement2)(object)forms[index]);
	}
	public static FormControlCollection WrapNamed(Document8 document, string selector)
	{
		Element6 element = document.QuerySelector(selector);
		if (element == null)
		{
			ThrowHelper.ThrowError8();
		}
		// A match that is not a form throws a different error from finding no match at all.
		FormElement2 form = (object)element as FormElement2;
		if (form == null)
		{
			ThrowHelper.ThrowError17();
		}
		return Wrap(form);
	}
	public FormElement2 GetForm()
	{
		return form;
	}
	public int GetLength()
	{
		return form.Length;
	}
	public HttpMethod GetMethod()
	{
		return new HttpMethod(form.Method);
	}
	public void SetMethod(HttpMethod method)
	{
		form.Method = HttpMethod.CaseInsensitiveKeyExtensions.ExtractValue(method);
	}
	public string GetAction()
	{
		return form.Action;
	}
	public void SetAction(string action)
	{
		form.Action = action;
	}
	public T AddElement<T>(string name) where T : FieldDescriptor2
	{
		Type type = typeof(T);
		// Only the five types listed in tagNames can be created. Any other FieldDescriptor2
		// subtype throws ArgumentException.
		if (!tagNames.ContainsKey(type))
		{
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1580364435), type));
		}
		Element6 element = form.OwnerDocument.CreateElement(tagNames[type].GetText());
		element.SetAttribute(StringDecoder2.GetString(1580696750), name);
		form.AppendChild(element);
		// The cast holds because Lookup picks the adapter from the same tag that tagNames gave
		// this element.
		return (T)((object)Lookup((DomElement)(object)element));
	}
	public FormInputBinding AddText(string name)
	{
		return AddText(name, InputType.Text);
	}
	public FieldDescriptor2 this[int index]
	{
		get
		{
			// A null entry, or an element that is not a DomElement, throws instead of returning
			// null.
			DomElement element = (object)form.Elements[index] as DomElement;
			if (element == null)
			{
				ThrowHelper.ThrowError1();
			}
			return Lookup(element);
		}
	}
	public FieldDescriptor2 this[string name]
	{
		get
		{
			DomElement element = (object)form.Elements.NamedItem(name) as DomElement;
			if (element == null)
			{
				ThrowHelper.ThrowError8();
			}
			return Lookup(element);
		}
	}
	public T GetElement<T>(int index) where T : FieldDescriptor2
	{
		// Returns null rather than throwing when the field exists but its adapter is not a T.
		return this[index] as T;
	}
	public T GetElement<T>(string name) where T : FieldDescriptor2
	{
		return this[name] as T;
	}
	public void SetValues(Dictionary<string, string> values)
	{
		// Each key is set on its own. A DomException raised for one key is swallowed and the loop
		// goes on to the next key.
		foreach (KeyValuePair<string, string> pair in values)
		{
			try
			{
				this[pair.Key].SetValue(pair.Value);
			}
			catch (DomException)
			{
			}
		}
	}
	public IEnumerator<FieldDescriptor2> GetEnumerator()
	{
		return new ElementEnumerator(this);
	}
	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
	public void Dispose()
	{
		// Only the adapter cache is dropped. The wrapped form stays, and later lookups rebuild
		// adapters as new objects.
		cache.Clear();
	}
	private FieldDescriptor2 Lookup(DomElement element)
	{
		// On a cache miss, the adapter is chosen by the tag name of the element's context value.
		// Tags that match none of the five known ones fall back to LabelPropertyAdapter.
		if (!cache.ContainsKey((Element6)element))
		{
			NullableText tag = Accessors.GetContextValue((Element6)element).TagName;
			if (Config2.ActionKeys.ActionKey092.Equals(tag))
			{
				cache.Add((Element6)element, new FormInputBinding((HtmlInputElement)(object)element));
			}
			else if (Config2.ActionKeys.ActionKey094.Equals(tag))
			{
				cache.Add((Element6)element, new OptionsAdapter((FormControl)(object)element));
			}
			else if (Config2.ActionKeys.ActionKey097.Equals(tag))
			{
				cache.Add((Element6)element, new OptionElementAdapter((OptionElement)(object)element));
			}
			else if (Config2.ActionKeys.ActionKey098.Equals(tag))
			{
				cache.Add((Element6)element, new AttributeAdapter((TextAreaElement)(object)element));
			}
			else if (Config2.ActionKeys.ActionKey093.Equals(tag))
			{
				cache.Add((Element6)element, new ParameterAdapter((ButtonElement)(object)element));
			}
			else 
			{
				cache.Add((Element6)element, new LabelPropertyAdapter(element));
			}
		}
		return cache[(Element6)element];
	}
	/// <summary>
	/// Walks the form's element collection and maps each element through Lookup, so enumeration
	/// shares adapters with the indexers.
	/// </summary>
	private sealed class ElementEnumerator : IEnumerator<FieldDescriptor2>, IEnumerator, IDisposable
	{
		private FormControlCollection owner;
		private IEnumerator<Element6> inner;
		public ElementEnumerator(FormControlCollection owner)
		{
			this.owner = owner;
			inner = owner.GetForm().Elements.GetEnumerator();
		}
		public void Dispose()
		{
			inner.Dispose();
		}
		public bool MoveNext()
		{
			return inner.MoveNext();
		}
		public void Reset()
		{
			inner.Reset();
		}
		public FieldDescriptor2 Current
		{
			get
			{
				return owner.Lookup((DomElement)(object)inner.Current);
			}
		}
		object IEnumerator.Current
		{
			get
			{
				return Current;
			}
		}
	}
}
