/*
 * Builds the parts of a form submission from an ElementRef2 form: the token GetUrl derives from
 * form.Method, the action, a submitter, the encoding type, the character encoding, and the name,
 * value and type entries. GetSubmitter picks the first qualifying input or button. GetSubmitUrl
 * and GetEnctype let that element's attributes override the form's values. CollectFormData asks
 * GetSubmittableElements and IsSubmittable which elements count, turns each into entries, then
 * normalizes line breaks. Overrides set through SetUrl and SetAction take priority over the form's
 * Method and Action.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed partial class FormSubmission : IDisposable
{
	private ElementRef2 form;

	private CaseInsensitiveToken url;

	private string action;

	private ElementScope response;

	public FormSubmission(ElementRef2 field)
	{
		form = field;
	}

	/// <summary>
	/// Looks the form up by position in document.Forms. ErrorHelper.ThrowErrorCode1 is called when
	/// that entry is not an ElementRef2.
	/// </summary>
	public FormSubmission(Context4 document, int formIndex)
	{
		ElementRef2 formElement = document.Forms[formIndex] as ElementRef2;
		if (formElement == null)
		{
			ErrorHelper.ThrowErrorCode1();
		}
		form = formElement;
	}

	/// <summary>
	/// Separates two failures: no element with that id calls ThrowErrorCode8, while an element that
	/// is not an ElementRef2 calls ThrowErrorCode17.
	/// </summary>
	public FormSubmission(Context4 document, string fieldName)
	{
		Element6 element = document.GetElementById(fieldName);
		if (element == null)
		{
			ErrorHelper.ThrowErrorCode8();
		}
		ElementRef2 formElement = element as ElementRef2;
		if (formElement == null)
		{
			ErrorHelper.ThrowErrorCode17();
		}
		form = formElement;
	}

	public FormSubmission(ElementWrapper2 widget)
	{
		form = widget.GetNative();
	}

	/// <summary>
	/// The result is not cached, so without a SetUrl override each call reads form.Method again. A
	/// null or empty Method yields CaseInsensitiveToken.GetPrimary().
	/// </summary>
	public CaseInsensitiveToken GetUrl()
	{
		if (url != null)
		{
			return url;
		}
		if (string.IsNullOrEmpty(form.Method))
		{
			return CaseInsensitiveToken.GetPrimary();
		}
		return new CaseInsensitiveToken(form.Method);
	}

	public void SetUrl(CaseInsensitiveToken value)
	{
		url = value;
	}

	/// <summary>
	/// A non-null override wins even when it is empty; only null falls through to form.Action.
	/// </summary>
	public string GetAction()
	{
		if (action != null)
		{
			return action;
		}
		return form.Action;
	}

	public void SetAction(string value)
	{
		action = value;
	}

	/// <summary>
	/// The overloads fill in these defaults: 100 seconds, CredentialCache.DefaultCredentials, and
	/// the cookies DocumentContext keeps for the owner document. Overloads that take credentials
	/// pass true as the third argument, and those using default credentials pass false.
	/// </summary>
	public ElementScope Send()
	{
		return Send(CredentialCache.DefaultCredentials, TimeSpan.FromSeconds(100.0), false, DocumentContext.DocumentKeys.GetCookies(form.OwnerDocument));
	}

	public ElementScope Send(CookieContainer cookieContainer)
	{
		return Send(CredentialCache.DefaultCredentials, TimeSpan.FromSeconds(100.0), false, cookieContainer);
	}

	public ElementScope Send(ICredentials credentials)
	{
		return Send(credentials, TimeSpan.FromSeconds(100.0), true);
	}

	public ElementScope Send(ICredentials credentials, CookieContainer cookies)
	{
		return Send(credentials, TimeSpan.FromSeconds(100.0), true, cookies);
	}

	public ElementScope Send(TimeSpan timeout)
	{
		return Send(CredentialCache.DefaultCredentials, timeout, false);
	}

	public ElementScope Send(TimeSpan timeout, CookieContainer cookies)
	{
		return Send(CredentialCache.DefaultCredentials, timeout, false, cookies);
	}

	public ElementScope Send(ICredentials credentials, TimeSpan timeout)
	{
		return Send(credentials, timeout, true, DocumentContext.DocumentKeys.GetCookies(form.OwnerDocument));
	}

	public ElementScope Send(ICredentials credentials, TimeSpan timeout, CookieContainer cookies)
	{
		return Send(credentials, timeout, true, cookies);
	}

	/// <summary>
	/// Passes uploadCookies through unchanged and pairs it with the owner document's cookies.
	/// </summary>
	public ElementScope Send(ICredentials credentials, TimeSpan timeout, bool uploadCookies)
	{
		return Send(credentials, timeout, uploadCookies, DocumentContext.DocumentKeys.GetCookies(form.OwnerDocument));
	}

	/// <summary>
	/// Scans in form order and returns the first input or button whose Type matches the looked-up
	/// string, ignoring case. Returns null when none matches.
	/// </summary>
	private HtmlElement GetSubmitter()
	{
		foreach (Element6 element in form.Elements)
		{
			AttributeKey3 elementType = AttributeAccessor.Resolve(element).Tag;
			if (elementType.Equals(AttributeNames.AttributeNameTable.Input) && StringTable5.Lookup(-844764203).Equals(((CheckBoxElement)element).Type, StringComparison.OrdinalIgnoreCase))
			{
				return (HtmlElement)element;
			}
			if (elementType.Equals(AttributeNames.AttributeNameTable.Button) && StringTable5.Lookup(-844764203).Equals(((HtmlButton)element).Type, StringComparison.OrdinalIgnoreCase))
			{
				return (HtmlElement)element;
			}
		}
		return null;
	}

	/// <summary>
	/// A non-empty attribute on the submitter replaces the form-level token. Otherwise GetUrl
	/// supplies it, including any SetUrl override.
	/// </summary>
	private CaseInsensitiveToken GetSubmitUrl(HtmlElement effectiveSubmit)
	{
		if (effectiveSubmit != null)
		{
			string value = effectiveSubmit.GetAttribute(StringTable5.Lookup(-844900361));
			if (!string.IsNullOrEmpty(value))
			{
				return new CaseInsensitiveToken(value);
			}
		}
		return GetUrl();
	}

	/// <summary>
	/// The submitter's non-empty attribute wins over form.Enctype, and both paths lower-case the
	/// result.
	/// </summary>
	private string GetEnctype(HtmlElement effectiveSubmit)
	{
		if (effectiveSubmit != null)
		{
			string value = effectiveSubmit.GetAttribute(StringTable5.Lookup(-844900473));
			if (!string.IsNullOrEmpty(value))
			{
				return value.ToLower();
			}
		}
		return form.Enctype.ToLower();
	}

	/// <summary>
	/// Each entry holds a name, a value and the element's type string. Elements whose type matches
	/// the first looked-up string are skipped, and object elements add nothing. Select elements add
	/// one entry per selected, non-disabled option, so a select with no selection adds none.
	/// </summary>
	private List<Tuple<string, FormValue, string>> CollectFormData(HtmlElement effectiveSubmit)
	{
		List<HtmlElement> list = GetSubmittableElements(effectiveSubmit);
		List<Tuple<string, FormValue, string>> entries = new List<Tuple<string, FormValue, string>>();
		foreach (HtmlElement item in list)
		{
			string text = GetElementType(item);
			if (text == StringTable5.Lookup(-844764385))
			{
				continue;
			}
			string name = item.GetAttribute(StringTable5.Lookup(-844749392));
			AttributeKey3 elementType = AttributeAccessor.Resolve((Element6)item).Tag;
			if (AttributeNames.AttributeNameTable.Select.Equals(elementType))
			{
				foreach (OptionElement2 option in ((HtmlSelect)item).Options)
				{
					if (option.Selected && !option.Disabled)
					{
						entries.Add(new Tuple<string, FormValue, string>(name, FormValue.FromString(option.Value), text));
					}
				}
				continue;
			}
			if (AttributeNames.AttributeNameTable.Input.Equals(elementType))
			{
				CheckBoxElement field = (CheckBoxElement)item;
				// For these two input types the value is a looked-up default, unless the element
				// has the tested attribute, in which case its Value is used.
				if (field.Type == StringTable5.Lookup(-844764166) || field.Type == StringTable5.Lookup(-845016893))
				{
					string arg = StringTable5.Lookup(-844724927);
					if (item.HasAttribute(StringTable5.Lookup(-844755475)))
					{
						arg = ((CheckBoxElement)item).Value;
					}
					entries.Add(new Tuple<string, FormValue, string>(name, FormValue.FromString(arg), text));
					continue;
				}
				// Adds one entry per FileItem. With no files, a single empty-string entry is added
				// whose type string differs from this input's type.
				if (field.Type == StringTable5.Lookup(-844749243))
				{
					bool flag = false;
					foreach (FileItem file in ((CheckBoxElement)item).Files)
					{
						entries.Add(new Tuple<string, FormValue, string>(name, FormValue.FromFile(file), text));
						flag = true;
					}
					if (!flag)
					{
						entries.Add(new Tuple<string, FormValue, string>(name, FormValue.FromString(string.Empty), StringTable5.Lookup(-844941431)));
					}
					continue;
				}
				entries.Add(new Tuple<string, FormValue, string>(name, FormValue.FromString(((CheckBoxElement)item).Value), text));
			}
			else if (AttributeNames.AttributeNameTable.TextArea.Equals(elementType))
			{
				entries.Add(new Tuple<string, FormValue, string>(name, FormValue.FromString(((TextAreaElement2)item).Value), text));
			}
			else if (!AttributeNames.AttributeNameTable.Object.Equals(elementType))
			{
				entries.Add(new Tuple<string, FormValue, string>(name, FormValue.FromString(((HtmlButton)item).Value), text));
			}
		}
		// Entries whose type matches neither excluded string get both name and text rewritten by
		// NormalizeLineBreaks. FileItem entries keep their FormValue because their type equals the
		// first excluded string.
		int num = 0;
		while (num < entries.Count)
		{
			if (entries[num].Item3 != StringTable5.Lookup(-844749243) && entries[num].Item3 != StringTable5.Lookup(-844764332))
			{
				entries[num] = new Tuple<string, FormValue, string>(NormalizeLineBreaks(entries[num].Item1), FormValue.FromString(NormalizeLineBreaks(entries[num].Item2.GetText())), entries[num].Item3);
			}
			num++;
		}
		return entries;
	}

	/// <summary>
	/// Only the five listed tags are considered, and form order is preserved.
	/// </summary>
	private List<HtmlElement> GetSubmittableElements(HtmlElement effectiveSubmit)
	{
		List<HtmlElement> list = new List<HtmlElement>();
		foreach (Element6 element in form.Elements)
		{
			AttributeKey3 elementType = AttributeAccessor.Resolve(element).Tag;
			if (!AttributeNames.AttributeNameTable.Input.Equals(elementType) && !AttributeNames.AttributeNameTable.Object.Equals(elementType) && !AttributeNames.AttributeNameTable.Select.Equals(elementType) && !AttributeNames.AttributeNameTable.TextArea.Equals(elementType) && !AttributeNames.AttributeNameTable.Button.Equals(elementType))
			{
				continue;
			}
			HtmlElement htmlElement = (HtmlElement)element;
			if (IsSubmittable(htmlElement, effectiveSubmit))
			{
				list.Add(htmlElement);
			}
		}
		return list;
	}

	/// <summary>
	/// An element is excluded when its parent is a datalist or when it carries the attribute tested
	/// below, whatever that attribute's value. A button or submit input counts only if it is the
	/// effective submitter, so a null submitter excludes every one of them. Unnamed buttons are dropped.
	/// </summary>
	private bool IsSubmittable(HtmlElement element, HtmlElement effectiveSubmit)
	{
		if (AttributeNames.AttributeNameTable.DataList.Equals(AttributeAccessor.Resolve(element.ParentElement).Tag))
		{
			return false;
		}
		if (element.HasAttribute(StringTable5.Lookup(-845002871)))
		{
			return false;
		}
		AttributeKey3 elementType = AttributeAccessor.Resolve((Element6)element).Tag;
		if (AttributeNames.AttributeNameTable.Button.Equals(elementType) && (!element.Equals(effectiveSubmit) || string.IsNullOrEmpty(element.GetAttribute(StringTable5.Lookup(-844749392)))))
		{
			return false;
		}
		if (AttributeNames.AttributeNameTable.Input.Equals(elementType))
		{
			CheckBoxElement field = (CheckBoxElement)element;
			if (field.Type.ToLower() == StringTable5.Lookup(-844764203) && !element.Equals(effectiveSubmit))
			{
				return false;
			}
			if (field.Type.ToLower() == StringTable5.Lookup(-844764166) && !field.Checked)
			{
				return false;
			}
			// This type is dropped whenever unchecked.
			if (field.Type.ToLower() == StringTable5.Lookup(-845016893) && !field.Checked)
			{
				return false;
			}
			if (field.Type != StringTable5.Lookup(-844764385) && string.IsNullOrEmpty(field.GetAttribute(StringTable5.Lookup(-844749392))))
			{
				return false;
			}
		}
		if (AttributeNames.AttributeNameTable.TextArea.Equals(elementType) && string.IsNullOrEmpty(element.GetAttribute(StringTable5.Lookup(-844749392))))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Tests the types in a fixed order and returns the first match's Type; any other element gives
	/// an empty string.
	/// </summary>
	private string GetElementType(HtmlElement element)
	{
		if (element is CheckBoxElement field)
		{
			return field.Type;
		}
		if (element is HtmlSelect select)
		{
			return select.Type;
		}
		if (element is HtmlButton button)
		{
			return button.Type;
		}
		if (element is TypedElement typedElement)
		{
			return typedElement.Type;
		}
		if (element is TextAreaElement2 textArea)
		{
			return textArea.Type;
		}
		return string.Empty;
	}

	/// <summary>
	/// Turns CRLF, a lone CR and a lone LF each into one copy of the looked-up break string.
	/// Example: "a\r\nb\rc" becomes a, break, b, break, c, because the \r sets flag and the \n that
	/// follows is dropped. The pooled builder is returned after ToString.
	/// </summary>
	private static string NormalizeLineBreaks(string data)
	{
		StringBuilder stringBuilder = StringBuilderPool.Rent();
		bool flag = false;
		foreach (char c in data)
		{
			if (flag)
			{
				flag = false;
				if (c == '\n')
				{
					continue;
				}
			}
			switch (c)
			{
			case '\n':
				stringBuilder.Append(StringTable5.Lookup(-844702103));
				continue;
			case '\r':
				stringBuilder.Append(StringTable5.Lookup(-844702103));
				flag = true;
				continue;
			}
			stringBuilder.Append(c);
		}
		string result = stringBuilder.ToString();
		StringBuilderPool.Return(stringBuilder);
		return result;
	}

	/// <summary>
	/// Tries each entry of the split attribute in order and returns the first name that
	/// Encoding.GetEncoding accepts; unknown names throw and are swallowed. With no attribute, or
	/// no accepted name, AttributeNames.DefaultEncoding is used.
	/// </summary>
	private Encoding GetEncoding()
	{
		if (form.HasAttribute(StringTable5.Lookup(-844947738)))
		{
			string[] array = form.GetAttribute(StringTable5.Lookup(-844947738)).Split(new string[1] { StringTable5.Lookup(-844756260) }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < array.Length; i++)
			{
				try
				{
					return Encoding.GetEncoding(array[i]);
				}
				catch (Exception)
				{
				}
			}
		}
		return AttributeNames.DefaultEncoding;
	}

	/// <summary>
	/// Clears form, so members that read it fail afterwards. Because response is nulled, it is
	/// disposed at most once.
	/// </summary>
	public void Dispose()
	{
		form = null;
		if (response != null)
		{
			response.Dispose();
			response = null;
		}
	}
}
