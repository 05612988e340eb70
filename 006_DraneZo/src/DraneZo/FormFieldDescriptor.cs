/*
 * Holds the settings of one form field: name, label, required and read-only flags, hint, tooltip,
 * an item list and a LineCap2 payload. The constructor and setters fill these, and getters read
 * them back. IsValid combines a label check with an on/off flag, and ToString builds a one-line
 * description from all of these.
 */
namespace DraneZo;

using System;
using System.Collections.Generic;

internal sealed class FormFieldDescriptor
{
    protected string Name;

    protected string Label;

    protected bool IsRequired;

    protected bool IsReadOnly;

    /// <summary>
    /// Parsed from a fixed string at construction, so a payload exists before SetPayload is ever
    /// called.
    /// </summary>
    protected LineCap2 Payload = LineCap2.Parse(StringDecoder2.GetString(1580722351));

    protected string Tooltip;

    protected string Hint;

    private List<SymbolInfo> items;

    private bool isActive = true;

    public FormFieldDescriptor(string name, bool isRequired, bool isReadOnly, List<SymbolInfo> items, string label, string hint)
    {
        Name = name;
        Label = label;
        IsRequired = isRequired;
        IsReadOnly = isReadOnly;
        this.items = items;
        Hint = hint;
    }

    public string GetName()
    {
        return Name;
    }

    public string GetLabel()
    {
        return Label;
    }

    public bool GetIsRequired()
    {
        return IsRequired;
    }

    public bool GetIsReadOnly()
    {
        return IsReadOnly;
    }

    public string GetHint()
    {
        return Hint;
    }

    public string GetTooltip()
    {
        return Tooltip;
    }

    public void SetTooltip(string tooltip)
    {
        Tooltip = tooltip;
    }

    public List<SymbolInfo> GetItems()
    {
        return items;
    }

    /// <summary>
    /// A named field with no label is invalid whatever isActive says; in every other case,
    /// including a null name, validity is just isActive.
    /// </summary>
    public bool IsValid()
    {
        if (Name != null && Label == null)
        {
            return false;
        }

        return isActive;
    }

    public void SetIsActive(bool active)
    {
        isActive = active;
    }

    public LineCap2 GetPayload()
    {
        return Payload;
    }

    public void SetPayload(LineCap2 payload)
    {
        // Null is refused with a NullReferenceException, and the previous payload stays in place.
        if (payload == null)
        {
            throw new NullReferenceException(StringDecoder2.GetString(1579544916));
        }

        Payload = payload;
    }

    public override string ToString()
    {
        string[] obj = new string[14]
        {
            StringDecoder2.GetString(1579544952),
            Name,
            StringDecoder2.GetString(1579544837),
            Label,
            StringDecoder2.GetString(1579544854),
            IsRequired.ToString(),
            StringDecoder2.GetString(1579544865),
            IsReadOnly.ToString(),
            StringDecoder2.GetString(1579544883),
            null,
            null,
            null,
            null,
            null
        };
        LineCap2 payload = Payload;
        obj[9] = payload?.ToString();
        obj[10] = StringDecoder2.GetString(1579545053);
        // Items are joined with comma-space using each item's ToString; a null list or payload
        // leaves its slot null, which Concat treats as empty.
        obj[11] = (items != null) ? string.Join(", ", items) : null;
        obj[12] = ((GetHint() != null) ? (StringDecoder2.GetString(1579545067) + GetHint()) : string.Empty);
        // The hint segment appears only when a hint is set, and the trailing marker only when
        // IsValid is false.
        obj[13] = (IsValid() ? string.Empty : StringDecoder2.GetString(1579545077));
        return string.Concat(obj);
    }
}
