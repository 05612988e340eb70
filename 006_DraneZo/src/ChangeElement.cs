/*
 * Exposes the script-visible cite and dateTime properties of the DOM type named HTMLModElement.
 * Both properties read and write their text through the inherited GetStyleValue and SetStyleValue
 * pair.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLModElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class ChangeElement : HtmlElement
{
    [DomName("cite")]
    public string Cite
    {
        get
        {
            // When no value is stored, the getter falls back to an empty string rather than null.
            return GetStyleValue(AttributeNames.AttributeNames.Cite, string.Empty);
        }
        set
        {
            SetStyleValue(AttributeNames.AttributeNames.Cite, value);
        }
    }

    [DomName("dateTime")]
    public string DateTime
    {
        get
        {
            // Same fallback as Cite: with no stored value, the getter yields an empty string.
            return GetStyleValue(AttributeNames.AttributeNames.DateTime, string.Empty);
        }
        set
        {
            SetStyleValue(AttributeNames.AttributeNames.DateTime, value);
        }
    }
}
