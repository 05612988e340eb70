using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Shared)]
internal sealed partial class FormSubmission : IDisposable
{
    /// <summary>
    /// Every getter reads the wrapped form unless an override was set; Dispose sets this to null,
    /// so the getters throw after disposal.
    /// </summary>
    private FormElement2 BackingDoc;
    private HttpMethod m_Method;
    private string m_Action;
    private ScopedResource m_HttpClientHandler;

    /// <summary>
    /// Internal constructor that wraps a DOM form element.
    /// </summary>
    /// <param name="paramDoc">An HTML form element that should be wrapped.</param>
    public FormSubmission(FormElement2 paramDoc)
    {
        BackingDoc = paramDoc;
    }

    /// <summary>
    /// Constructor for a form of a document.
    /// </summary>
    /// <param name="paramDoc">The document containing this form.</param>
    /// <param name="formIndex">The index of the specific form.</param>
    public FormSubmission(Document8 paramDoc, int formIndex)
    {
        // The cast yields null when the indexed form is not a FormElement2, which is reported as
        // an error rather than stored.
        FormElement2 paramDocument = paramDoc.Forms[formIndex] as FormElement2;

        if (paramDocument == null)
        {
            ThrowHelper.ThrowError1();
        }
        BackingDoc = paramDocument;
    }

    /// <summary>
    /// Constructor for a form of a document.
    /// </summary>
    /// <param name="paramDoc">The document containing this form.</param>
    /// <param name="formName">The selector of the specific form.</param>
    public FormSubmission(Document8 paramDoc, string formName)
    {
        // The name is used as a CSS selector, so only the first matching element is taken; a
        // missing match and a non-form match raise different errors.
        Element6 element = paramDoc.QuerySelector(formName);
        if (element == null)
        {
            ThrowHelper.ThrowError8();
        }
        FormElement2 paramDocument = element as FormElement2;

        if (paramDocument == null)
        {
            ThrowHelper.ThrowError17();
        }
        BackingDoc = paramDocument;
    }

    /// <summary>
    /// Constructor for the form owning the given controls.
    /// </summary>
    /// <param name="paramElement">The controls of the form.</param>
    public FormSubmission(FormControlCollection paramElement)
    {
        BackingDoc = paramElement.GetForm();
    }

    /// <summary>
    /// Return the method associated with this form element.
    /// </summary>
    /// <returns>The method associated with this form.</returns>
    public HttpMethod GetMethod()
    {
        // A method set through SetMethod takes precedence; otherwise an empty form method falls
        // back to the primary method and is rebuilt on every call.
        if (m_Method == null)
        {
            if (string.IsNullOrEmpty(this.BackingDoc.Method))
            {
                return HttpMethod.GetPrimary();
            }
            else
            {
                return new HttpMethod(BackingDoc.Method);
            }
        }
        else
        {
            return m_Method;
        }
    }

    /// <summary>
    /// Sets the method for this form.
    /// </summary>
    /// <param name="sMethod">The method for this form.</param>
    public void SetMethod(HttpMethod sMethod)
    {
        m_Method = sMethod;
    }

    /// <summary>
    /// Gets the action for this form.
    /// </summary>
    /// <returns>The action for this form.</returns>
    public string GetAction()
    {
        // A null override means "use the form's own action"; an empty string set through SetAction
        // is kept as an override.
        if (m_Action == null)
        {
            return this.BackingDoc.Action;
        }
        else
        {
            return m_Action;
        }
    }

    /// <summary>
    /// Sets the action for this form.
    /// </summary>
    /// <param name="action">the action for this form.</param>
    public void SetAction(string action)
    {
        m_Action = action;
    }

    /// <summary>
    /// Creates the submit request of this form, using the cookies of its document.
    /// </summary>
    /// <returns></returns>
    public ScopedResource CreateRequest()
    {
        // With no credentials given, the default credentials are used and the flag passed on is
        // false; the overloads that take credentials pass true.
        return CreateRequest(CredentialCache.DefaultCredentials, TimeSpan.FromSeconds(100), false, DomDocument.DocumentAccessors.GetCookies(this.BackingDoc.OwnerDocument));
    }

    /// <summary>
    /// Creates the submit request of this form.
    /// </summary>
    /// <param name="cookieContainer">Cookies to send with the request.</param>
    /// <returns></returns>
    public ScopedResource CreateRequest(CookieContainer cookieContainer)
    {
        return CreateRequest(CredentialCache.DefaultCredentials, TimeSpan.FromSeconds(100), false, cookieContainer);
    }

    /// <summary>
    /// This overload and the timeout-only one pass no cookie container, so they rely on the
    /// three-argument and four-argument forms having a separate path.
    /// </summary>
    public ScopedResource CreateRequest(ICredentials credentials)
    {
        return CreateRequest(credentials, TimeSpan.FromSeconds(100), true);
    }

    public ScopedResource CreateRequest(ICredentials credentials, CookieContainer cookieContainer)
    {
        return CreateRequest(credentials, TimeSpan.FromSeconds(100), true, cookieContainer);
    }

    public ScopedResource CreateRequest(TimeSpan timeout)
    {
        return CreateRequest(CredentialCache.DefaultCredentials, timeout, false);
    }

    public ScopedResource CreateRequest(TimeSpan timeout, CookieContainer cookieContainer)
    {
        return CreateRequest(CredentialCache.DefaultCredentials, timeout, false, cookieContainer);
    }

    public ScopedResource CreateRequest(ICredentials credentials, TimeSpan timeout)
    {
        return CreateRequest(credentials, timeout, true, DomDocument.DocumentAccessors.GetCookies(BackingDoc.OwnerDocument));
    }

    public ScopedResource CreateRequest(ICredentials credentials, TimeSpan timeout, CookieContainer cookieContainer)
    {
        return CreateRequest(credentials, timeout, true, cookieContainer);
    }

    public ScopedResource CreateRequest(ICredentials credentials, TimeSpan timeout, bool credsProvided)
    {
        return CreateRequest(credentials, timeout, credsProvided, DomDocument.DocumentAccessors.GetCookies(BackingDoc.OwnerDocument));
    }

    /// <summary>
    /// Extracts the submitting input or button from a form.
    /// </summary>
    /// <returns>
    /// The submitting element, or null.
    /// </returns>
    private DomElement GetSubmitElement()
    {
        // The first matching control in document order is the submitter; later ones are never
        // considered.
        foreach (Element6 iel in this.BackingDoc.Elements)
        {
            NullableText type = Accessors.GetContextValue(iel).LocalName;
            // Both checks cast after matching the local name, so an element with an input or
            // button name that is not of the matching class throws.
            if ((type.Equals(Config2.ActionKeys.Input) && StringDecoder2.GetString(1580486674).Equals(((HtmlInputElement)iel).Type, StringComparison.OrdinalIgnoreCase)) ||
                (type.Equals(Config2.ActionKeys.Button) && StringDecoder2.GetString(1580486674).Equals(((ButtonElement)iel).Type, StringComparison.OrdinalIgnoreCase)))
            {
                return (DomElement)iel;
            }
        }
        return null;
    }

    /// <summary>
    /// Gets the method for a particular form.
    /// </summary>
    /// <param name="af">The element to get the method for.</param>
    /// <returns>
    /// The form method.
    /// </returns>
    private HttpMethod GetMethodFromForm(DomElement af)
    {
        if (af != null)
        {
            // An attribute on the submitting element overrides the form's method, and an empty
            // value falls through to the form.
            string method = af.GetAttribute(StringDecoder2.GetString(1580367274));
            if (!string.IsNullOrEmpty(method))
            {
                return new HttpMethod(method);
            }
        }
        return GetMethod();
    }

    /// <summary>
    /// Get's the 'enctype' from an element. If the element is null or has none, the enctype 
    /// of the form is used.
    /// </summary>
    /// <param name="af">The element to get the enctype from.</param>
    /// <returns>
    /// The enctype.
    /// </returns>
    private string GetEnctypeFromForm(DomElement af)
    {
        if (af != null)
        {
            // The result is always lower-cased so callers can compare enctypes without regard to
            // case.
            string enctype = af.GetAttribute(StringDecoder2.GetString(1580367290));
            if (!string.IsNullOrEmpty(enctype))
            {
                return enctype.ToLower();
            }
        }
        // The form's own enctype is lower-cased too, so it must not be null when no element
        // supplies one.
        return this.BackingDoc.Enctype.ToLower();
    }

    /// <summary>
    /// Extract form fields to submit.
    /// </summary>
    /// <returns>
    /// A set of request parameters.
    /// </returns>
    private List<Tuple<string, EntryValue2, string>> GetRequestParameters(DomElement af)
    {
        DomElement currentElement = null;
        List<Tuple<string, EntryValue2, string>> requestParameters = new List<Tuple<string, EntryValue2, string>>();

        // Controls filtered out by mustBeSubmitted never reach this loop, so the checks below only
        // decide how values are produced.
        foreach (DomElement currentElementObject in GetSubElementsOnForm(af))
        {
            currentElement = currentElementObject;
            string currentType = getElementType(currentElement);
            if (currentType == StringDecoder2.GetString(1580688911))
            {
                continue;
            }

            // The name is read once before the type branches, so every parameter produced by one
            // control shares it.
            string currentName = currentElement.GetAttribute(StringDecoder2.GetString(1580696750));
            NullableText type = Accessors.GetContextValue((Element6)currentElement).LocalName;
            if (Config2.ActionKeys.Select.Equals(type))
            {
                /* The options are traversed and every selected one is considered for submit.
                      */
                foreach (OptionElement option in ((FormControl)currentElement).Options)
                {
                    if (option.Selected && !option.Disabled)
                    {
                        requestParameters.Add(new Tuple<string, EntryValue2, string>(currentName, EntryValue2.FromString(option.Value), currentType));
                    }
                }
                continue;
            }
            if (Config2.ActionKeys.Input.Equals(type))
            {
                var htmlInput = (HtmlInputElement)currentElement;
                // For these two input types a fixed value is used unless the element has the
                // attribute tested next, in which case its own value is sent.
                if (htmlInput.Type == StringDecoder2.GetString(1580486855) || htmlInput.Type == StringDecoder2.GetString(1580448946))
                {
                    string value = StringDecoder2.GetString(1580672082);
                    if (currentElement.HasAttribute(StringDecoder2.GetString(1580704460)))
                    {
                        value = ((HtmlInputElement)currentElement).Value;
                    }
                    requestParameters.Add(new Tuple<string, EntryValue2, string>(currentName, EntryValue2.FromString(value), currentType));

                }
                else if (htmlInput.Type == StringDecoder2.GetString(1580696739))
                {
                    // One entry is added for each chosen file; with no files an empty string entry
                    // is still added, under a different type tag.
                    bool atLeastOneFileSet = false;
                    foreach (FileEntry file in ((HtmlInputElement)currentElement).Files)
                    {

                        requestParameters.Add(new Tuple<string, EntryValue2, string>(currentName, EntryValue2.FromFile(file), currentType));
                        atLeastOneFileSet = true;
                    }
                    if (!atLeastOneFileSet)
                    {
                        requestParameters.Add(new Tuple<string, EntryValue2, string>(currentName, EntryValue2.FromString(string.Empty), StringDecoder2.GetString(1580375112)));
                    }

                }
                else
                {
                    requestParameters.Add(new Tuple<string, EntryValue2, string>(currentName, EntryValue2.FromString(((HtmlInputElement)currentElement).Value), currentType));
                }
            }
            else if (Config2.ActionKeys.TextArea.Equals(type))
            {
                requestParameters.Add(new Tuple<string, EntryValue2, string>(currentName, EntryValue2.FromString(((TextAreaElement)currentElement).Value), currentType));
            }
            else if (!Config2.ActionKeys.Object.Equals(type))
            {
                requestParameters.Add(new Tuple<string, EntryValue2, string>(currentName, EntryValue2.FromString(((ButtonElement)currentElement).Value), currentType));
            }
        }

        // Normalization according to Section 17.13.4 of W3C HTML Specification.
        for (int i = 0; i < requestParameters.Count; i++)
        {
            // Entries whose type tag matches either of these two values are left as they are,
            // which keeps file contents and the empty-file placeholder from having line breaks
            // rewritten.
            if (requestParameters[i].Item3 != StringDecoder2.GetString(1580696739) && requestParameters[i].Item3 != StringDecoder2.GetString(1580487073))
            {
                // Name and value are both normalized, and the tuple is replaced because tuples are
                // immutable.
                requestParameters[i] = new Tuple<string, EntryValue2, string>(Normalize(requestParameters[i].Item1), EntryValue2.FromString(Normalize(requestParameters[i].Item2.__n102b2c73aa78319564600618())), requestParameters[i].Item3);
            }
        }
        return requestParameters;
    }

    /// <summary>
    /// Get all sub-elements on a form.
    /// </summary>
    /// <returns>The sub-elements.</returns>
    private List<DomElement> GetSubElementsOnForm(DomElement submitElement)
    {
        List<DomElement> subElements = new List<DomElement>();

        foreach (Element6 currentElement in this.BackingDoc.Elements)
        {
            NullableText currentType = Accessors.GetContextValue(currentElement).LocalName;

            if (Config2.ActionKeys.Input.Equals(currentType) ||
                Config2.ActionKeys.Object.Equals(currentType) ||
                Config2.ActionKeys.Select.Equals(currentType) ||
                Config2.ActionKeys.TextArea.Equals(currentType) ||
                Config2.ActionKeys.Button.Equals(currentType)
            )
            {
                if (mustBeSubmitted((DomElement)currentElement, submitElement))
                {
                    subElements.Add((DomElement)currentElement);
                }
            }
        }
        return subElements;
    }

    /// <summary>
    /// Determines if the control (form element) must be submitted on execution of the specified submitElement.
    /// </summary>
    /// <param name="control">The control to check.</param>
    /// <param name="submitElement">The submitElement to check against.</param>
    /// <returns>
    /// 	<c>true</c> if control must be submitted; otherwise, <c>false</c>.
    /// </returns>
    private bool mustBeSubmitted(DomElement control, DomElement submitElement)
    {
        // A control whose parent has this local name is excluded before any other test.
        if (Config2.ActionKeys.ActionKey095.Equals(Accessors.GetContextValue(control.ParentElement).LocalName))
        {
            return false;
        }
        // The presence of this attribute alone excludes the control, whatever its value.
        if (control.HasAttribute(StringDecoder2.GetString(1580461153)))
        {
            return false;
        }

        var type = Accessors.GetContextValue((Element6)control).LocalName;

        if (Config2.ActionKeys.Button.Equals(type))
        {
            if (!control.Equals(submitElement) || string.IsNullOrEmpty(control.GetAttribute(StringDecoder2.GetString(1580696750))))
            {
                // The control is a button but it isn't the one that triggers the submit, or it has no name.
                return false;
            }
        }

        if (Config2.ActionKeys.Input.Equals(type))
        {
            // The control is an input control.
            HtmlInputElement inputControl = (HtmlInputElement)control;

            // The type is lower-cased here but compared exactly in GetRequestParameters, so a
            // mixed-case type can pass this filter and then take the generic value branch.
            if (inputControl.Type.ToLower() == StringDecoder2.GetString(1580486674) && !control.Equals(submitElement))
            {
                return false;
            }
            if (inputControl.Type.ToLower() == StringDecoder2.GetString(1580486855) && !inputControl.Checked)
            {
                return false;
            }
            // An unchecked control of this type is never sent.
            if (inputControl.Type.ToLower() == StringDecoder2.GetString(1580448946) && !inputControl.Checked)
            {
                return false;
            }
            // Inputs without a name are dropped unless their type matches the one that
            // GetRequestParameters skips.
            if (inputControl.Type != StringDecoder2.GetString(1580688911) && string.IsNullOrEmpty(inputControl.GetAttribute(StringDecoder2.GetString(1580696750))))
            {
                return false;
            }
        }

        if (Config2.ActionKeys.TextArea.Equals(type) && (string.IsNullOrEmpty(control.GetAttribute(StringDecoder2.GetString(1580696750)))))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gets the element type of an element.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>
    /// The element type.
    /// </returns>
    private string getElementType(DomElement element)
    {
        // The casts are tried in this order, and the first match decides; an element matching none
        // yields an empty string.
        HtmlInputElement input = element as HtmlInputElement;
        if (input != null)
        {
            return input.Type;
        }
        FormControl select = element as FormControl;
        if (select != null)
        {
            return select.Type;
        }
        ButtonElement button = element as ButtonElement;
        if (button != null)
        {
            return button.Type;
        }
        HtmlObjectElement objectElement = element as HtmlObjectElement;
        if (objectElement != null)
        {
            return objectElement.Type;
        }
        TextAreaElement textarea = element as TextAreaElement;
        if (textarea != null)
        {
            return textarea.Type;
        }
        return string.Empty;
    }

    /// <summary>
    /// Normalization according to Section 17.13.4 of W3C HTML Specification.
    /// </summary>
    /// <param name="str">The string that shoudl be normed.</param>
    /// <returns></returns>
    private static string Normalize(string str)
    {
        StringBuilder builder = StringBuilderPool.Rent();
        bool lastReturn = false;
        // A CR followed by LF counts as one break: lastReturn makes the LF after a CR be skipped,
        // so "a\r\nb", "a\rb" and "a\nb" all give the same output.
        for (int i = 0; i < str.Length; i++)
        {
            char c = str[i];
            if (lastReturn)
            {
                lastReturn = false;
                if (c == '\n')
                {
                    continue;
                }
            }
            if (c == '\n')
            {
                builder.Append(StringDecoder2.GetString(1580694430));
            }
            else if (c == '\r')
            {
                builder.Append(StringDecoder2.GetString(1580694430));
                lastReturn = true;
            }
            else
            {
                builder.Append(c);
            }
        }
        string result = builder.ToString();

        // The builder goes back to the pool only after ToString, since its contents are reused
        // once returned.
        StringBuilderPool.Return(builder);
        return result;
    }

    /// <summary>
    /// Extracts the charset from the form.
    /// </summary>
    /// <returns>The charset.</returns>
    private Encoding GetCharset()
    {
        if (this.BackingDoc.HasAttribute(StringDecoder2.GetString(1580382869)))
        {
            // The names are tried in order and the first one the platform recognises wins; unknown
            // names are skipped silently.
            foreach (string charsetName in this.BackingDoc.GetAttribute(StringDecoder2.GetString(1580382869)).Split(new string[] { StringDecoder2.GetString(1580706615) }, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    return Encoding.GetEncoding(charsetName);
                }
                catch (Exception) { }
            }
        }
        // Used when the attribute is absent or none of its names resolves.
        return Config2.TextEncoding;
    }

    /// <summary>
    /// Releases all resources and free objects that the page pin.
    /// </summary>
    public void Dispose()
    {
        // Clearing the form first leaves the object unusable even if disposing the handler throws.
        this.BackingDoc = null;
        if (m_HttpClientHandler != null)
        {
            m_HttpClientHandler.Dispose();
            m_HttpClientHandler = null;
        }
    }
}
