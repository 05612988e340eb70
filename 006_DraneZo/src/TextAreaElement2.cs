/*
 * Script-visible text area element that maps DOM properties onto attributes and flags of the
 * element. The default value is the element's text content, and the current value is stored
 * separately. The first read of Value, or the first change to DefaultValue, copies the default
 * into currentValue and marks the value as changed. After that, changes to the default no longer
 * affect Value. Cols, Rows and TabIndex can only be set, and Blur, Focus and Select do nothing.
 */
#pragma warning disable CS8981
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591

using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLTextAreaElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class TextAreaElement2 : HtmlElement
{
    private ElementRef2 formReference;
    /// <summary>
    /// Becomes true once the current value has been captured or assigned; until then, Value follows
    /// the default.
    /// </summary>
    private bool valueChanged;
    private string currentValue;

    [DomName("defaultValue")]
    public string DefaultValue
    {
        get
        {
            return TextContent;
        }
        set
        {
            // Captures the old default before overwriting it. Example: with default "a", setting
            // DefaultValue to "b" before Value is ever read leaves Value returning "a".
            EnsureValue();
            TextContent = value;
        }
    }

    private void EnsureValue()
    {
        if (!valueChanged)
        {
            currentValue = DefaultValue;
            valueChanged = true;
        }
    }

    [DomName("accessKey")]
    public string AccessKey
    {
        get
        {
            return GetStyleValue(AttributeNames.AttributeNames.AccessKey, string.Empty);
        }
        set
        {
            SetStyleValue(AttributeNames.AttributeNames.AccessKey, value);
        }
    }

    [DomName("cols")]
    public int Cols
    {
        set
        {
            SetStyleValue(AttributeNames.AttributeNames.Cols, value);
        }
    }

    [DomName("disabled")]
    public bool Disabled
    {
        get
        {
            return AttributeAccessor.GetFlag(this, AttributeNames.AttributeNames.Disabled);
        }
        set
        {
            AttributeAccessor.SetFlag(this, AttributeNames.AttributeNames.Disabled, value);
        }
    }

    [DomName("name")]
    public string Name
    {
        get
        {
            return GetStyleValue(AttributeNames.AttributeNames.Name, string.Empty);
        }
        set
        {
            SetStyleValue(AttributeNames.AttributeNames.Name, value);
        }
    }

    [DomName("readOnly")]
    public bool ReadOnly
    {
        get
        {
            return AttributeAccessor.GetFlag(this, AttributeNames.AttributeNames.ReadOnly);
        }
        set
        {
            AttributeAccessor.SetFlag(this, AttributeNames.AttributeNames.ReadOnly, value);
        }
    }

    [DomName("rows")]
    public int Rows
    {
        set
        {
            SetStyleValue(AttributeNames.AttributeNames.Rows, value);
        }
    }

    [DomName("tabIndex")]
    public int TabIndex
    {
        set
        {
            SetStyleValue(AttributeNames.AttributeNames.TabIndex, value);
        }
    }

    [DomName("type")]
    public string Type
    {
        get
        {
            return StringTable5.Lookup(-844764332);
        }
    }

    [DomName("value")]
    public string Value
    {
        get
        {
            EnsureValue();
            return currentValue;
        }
        set
        {
            // Assigning a value marks it as changed, so later reads return it directly and changes
            // to the default no longer replace it.
            currentValue = value;
            valueChanged = true;
        }
    }

    [DomName("blur")]
    internal void Blur()
    {
    }

    [DomName("focus")]
    internal void Focus()
    {
    }

    [DomName("select")]
    internal void Select()
    {
    }
}
