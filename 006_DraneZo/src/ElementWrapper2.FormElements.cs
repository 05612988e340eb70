/*
 * Wraps an HTML form element so callers can read and change its method and action, add typed
 * fields, and reach its fields by index, by name or by enumeration. Static factories build a
 * wrapper from a new element, a document's form list, or an element looked up by id. Every field
 * access goes through GetWrapper, which picks a wrapper class from the element's tag key and
 * caches it per element, so repeated lookups of one element return the same wrapper object until
 * Dispose clears the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[PriorityAttribute(PriorityLevel.Normal)]
internal sealed partial class ElementWrapper2 : IEnumerable<ComponentBase2>, IEnumerable, IDisposable
{
	private ElementRef2 form;

	/// <summary>
	/// Cache of wrappers keyed by native element, filled lazily by GetWrapper and emptied by
	/// Dispose.
	/// </summary>
	private Dictionary<Element6, ComponentBase2> wrappers = new Dictionary<Element6, ComponentBase2>();

	private ElementWrapper2(ElementRef2 form)
	{
		this.form = form;
	}

	/// <summary>
	/// Creates a fresh element through the document and wraps it; this method does not attach that
	/// element to the document.
	/// </summary>
	public static ElementWrapper2 FromDocument(Context4 document)
	{
		return Wrap((ElementRef2)document.CreateElement(StringTable5.Lookup(-844761353)));
	}

	public static ElementWrapper2 Wrap(ElementRef2 form)
	{
		return new ElementWrapper2(form);
	}

	public static ElementWrapper2 WrapByIndex(Context4 document, int index)
	{
		CellList forms = document.Forms;
		// Valid indexes run from 0 to forms.Length - 1, so for three forms, index 3 or -1 goes to
		// the error helper.
		if (index < 0 || index >= forms.Length)
		{
			ErrorHelper.ThrowErrorCode1();
		}
		return Wrap((ElementRef2)forms[index]);
	}

	public static ElementWrapper2 WrapByName(Context4 document, string name)
	{
		// The name is resolved as an element id; a missing element and an element that is not a
		// form go to different error codes.
		Element6 element = document.GetElementById(name);
		if (element == null)
		{
			ErrorHelper.ThrowErrorCode8();
		}
		ElementRef2 formElement = element as ElementRef2;
		if (formElement == null)
		{
			ErrorHelper.ThrowErrorCode17();
		}
		return Wrap(formElement);
	}

	public ElementRef2 GetNative()
	{
		return form;
	}

	public int GetElementCount()
	{
		return form.Length;
	}

	public CaseInsensitiveToken GetMethod()
	{
		return new CaseInsensitiveToken(form.Method);
	}

	/// <summary>
	/// Stores the token's normalized text, so the value read back by GetMethod may differ in case
	/// from what was passed in.
	/// </summary>
	public void SetMethod(CaseInsensitiveToken method)
	{
		form.Method = CaseInsensitiveToken.TokenExtensions.ToNormalizedText(method);
	}

	public string GetAction()
	{
		return form.Action;
	}

	public void SetAction(string action)
	{
		form.Action = action;
	}

	/// <summary>
	/// Maps each wrapper type that AddElement accepts to the tag key used to create its element;
	/// GetWrapper does the reverse mapping from tag key to wrapper.
	/// </summary>
	private static readonly Dictionary<Type, AttributeKey3> ElementTypes = new Dictionary<Type, AttributeKey3>
	{
		{
			typeof(FormInput),
			AttributeNames.AttributeNameTable.Input
		},
		{
			typeof(SelectWrapper),
			AttributeNames.AttributeNameTable.Select
		},
		{
			typeof(OptionWrapper),
			AttributeNames.AttributeNameTable.Option
		},
		{
			typeof(AttributeAdapter),
			AttributeNames.AttributeNameTable.TextArea
		},
		{
			typeof(ButtonWrapper),
			AttributeNames.AttributeNameTable.Button
		}
	};

	public T AddElement<T>(string name) where T : ComponentBase2
	{
		Type type = typeof(T);
		// The lookup is on the exact type, so a subclass of a listed wrapper is rejected here.
		if (!ElementTypes.ContainsKey(type))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844900640), type));
		}
		Element6 element = form.OwnerDocument.CreateElement(ElementTypes[type].GetLocalName());
		element.SetAttribute(StringTable5.Lookup(-844749392), name);
		form.AppendChild(element);
		// GetWrapper chooses the wrapper from the new element's tag key, which comes from the same
		// table entry as T, so the cast matches T.
		return (T)(object)GetWrapper((HtmlElement)element);
	}

	public FormInput AddTextElement(string name)
	{
		// Delegates to the two-argument overload with InputType.Text.
		return AddTextElement(name, InputType.Text);
	}

	public ComponentBase2 this[int index]
	{
		get
		{
			// Entries that are not HtmlElement become null through the 'as' cast and are sent to
			// the error helper.
			HtmlElement element = form.Elements[index] as HtmlElement;
			if (element == null)
			{
				ErrorHelper.ThrowErrorCode1();
			}
			return GetWrapper(element);
		}
	}

	public ComponentBase2 this[string name]
	{
		get
		{
			HtmlElement element = form.Elements.GetNamedItem(name) as HtmlElement;
			if (element == null)
			{
				ErrorHelper.ThrowErrorCode8();
			}
			return GetWrapper(element);
		}
	}

	public T GetElementAt<T>(int index) where T : ComponentBase2
	{
		// Returns null, rather than throwing, when the wrapper at that position is not a T.
		return this[index] as T;
	}

	public T GetElementByName<T>(string name) where T : ComponentBase2
	{
		return this[name] as T;
	}

	public void SetValues(Dictionary<string, string> fields)
	{
		foreach (KeyValuePair<string, string> field in fields)
		{
			// A CodedException for one key is swallowed, so unknown field names are skipped and
			// the remaining entries are still applied.
			try
			{
				this[field.Key].SetCaption(field.Value);
			}
			catch (CodedException)
			{
			}
		}
	}

	public IEnumerator<ComponentBase2> GetEnumerator()
	{
		return new ElementEnumerator(this);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// Only drops cached wrappers; the wrapped form element itself is left untouched.
	/// </summary>
	public void Dispose()
	{
		wrappers.Clear();
	}

	private ComponentBase2 GetWrapper(HtmlElement element)
	{
		if (!wrappers.ContainsKey(element))
		{
			// Wrappers are chosen by tag key; any tag without a dedicated wrapper falls back to
			// LabelAccessor.
			AttributeKey3 key = AttributeAccessor.GetInfo(element).Key;
			if (AttributeNames.AttributeNameTable.Input.Equals(key))
			{
				wrappers.Add(element, new FormInput((CheckBoxElement)element));
			}
			else if (AttributeNames.AttributeNameTable.Select.Equals(key))
			{
				wrappers.Add(element, new SelectWrapper((HtmlSelect)element));
			}
			else if (AttributeNames.AttributeNameTable.Option.Equals(key))
			{
				wrappers.Add(element, new OptionWrapper((OptionElement2)element));
			}
			else if (AttributeNames.AttributeNameTable.TextArea.Equals(key))
			{
				wrappers.Add(element, new AttributeAdapter((TextAreaElement2)element));
			}
			else if (AttributeNames.AttributeNameTable.Button.Equals(key))
			{
				wrappers.Add(element, new ButtonWrapper((HtmlButton)element));
			}
			else
			{
				wrappers.Add(element, new LabelAccessor(element));
			}
		}
		return wrappers[element];
	}

	private sealed class ElementEnumerator : IEnumerator<ComponentBase2>, IDisposable, IEnumerator
	{
		private ElementWrapper2 owner;

		private IEnumerator<Element6> inner;

		public ElementEnumerator(ElementWrapper2 owner)
		{
			this.owner = owner;
			inner = owner.GetNative().Elements.GetEnumerator();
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

		/// <summary>
		/// Each element is wrapped on access through the owner's cache; an element that is not an
		/// HtmlElement makes this cast throw.
		/// </summary>
		public ComponentBase2 Current => owner.GetWrapper((HtmlElement)inner.Current);

		object IEnumerator.Current => Current;
	}
}
