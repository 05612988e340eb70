using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

/// <summary>
/// Reflects MediaQueryList interface
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[TagAttribute("MediaQueryList")]
[ScopeAttribute(ElementKind.Interface)]
internal sealed class MediaQuery : EventTarget
{
    private readonly DomDocument document;

    private readonly ValueContext valueContext;

    /// <summary>
    /// Gets current Document
    /// </summary>
    public DomDocument Document
    {
        get
        {
            return document;
        }
    }

    private string media;

    /// <summary>
    /// Gets current media value
    /// </summary>
    [TagAttribute("media")]
    public string Media
    {
        get
        {
            return media;
        }
    }

    private IStringList mediaList;

    /// <summary>
    /// Adds a change event listener
    /// </summary>
    /// <param name="callback">Event handler to add</param>
    [TagAttribute("addListener")]
    public void AddListener(IEventListener callback)
    {
        // A null callback is ignored. The Changed event does not apply this check.
        if (callback != null)
            entk(StringDecoder2.GetString(1580435045), callback, false);
    }

    /// <summary>
    /// Removes a change event listener
    /// </summary>
    /// <param name="callback">Event handler to remove</param>
    [TagAttribute("removeListener")]
    public void RemoveListener(IEventListener callback)
    {
        if (callback != null) entl(StringDecoder2.GetString(1580435045), callback, false);
    }
    /// <summary>
    /// Occurs when the media query list changes
    /// </summary>
    [TagAttribute("onchange")]
    public event StateChangedHandler Changed
    {
        add
        {
            // The event and AddListener/RemoveListener use the same event name, so both register
            // listeners for the same notification.
            entk(StringDecoder2.GetString(1580435045), value, false);
        }
        remove
        {
            entl(StringDecoder2.GetString(1580435045), value, false);
        }
    }
}
