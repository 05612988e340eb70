/*
 * Registers nine scriptable properties of an HtmlLinkElement with the builder passed to
 * BindProperties, and supplies the element name and namespace through StringTable.xmn lookups.
 * Every property is registered as ValueKind.ReadWrite with two delegates. The getter wraps the
 * element's current value with fazb. The setter converts value.abdk() to the property's type with
 * Convert.ChangeType before assigning it.
 */
using System;

/// <summary>
/// Binds the scriptable properties of an HTML link element.
/// </summary>
internal sealed class LinkElementBinder : BindingBase<HtmlLinkElement>
{
    public override string ElementName
    {
        get
        {
            // The name is looked up from StringTable by a fixed key on each get, and nothing is
            // stored in this class.
            return StringTable.xmn(-74614374);
        }
    }

    public override string ElementNamespace
    {
        get
        {
            return StringTable.xmn(-74625644);
        }
    }

    protected override void BindProperties(BindingContext<HtmlLinkElement>.PropertyBuilder builder)
    {
        // Convert.ChangeType turns numbers and "true"/"false" text into bool, so 0 gives false and
        // 5 gives true. A null value throws InvalidCastException and other text throws
        // FormatException, so in those cases Disabled is left unchanged.
        builder.fazh(StringTable.xmn(-74625962), ValueKind.ReadWrite, new Func<HtmlLinkElement, BindingValue>(GetDisabled),
            (element, value) =>
            {
                element.Disabled = (bool)Convert.ChangeType(value.abdk(), typeof(bool));
            });
        builder.fazh(StringTable.xmn(-74899569),
            ValueKind.ReadWrite,
            (element) =>
            {
                return fazb(element.Charset);
            },
            (element, value) =>
            {
                // For a string target, Convert.ChangeType returns null for a null value and
                // formats convertible values as text, so 42 becomes "42".
                element.Charset = (string)Convert.ChangeType(value.abdk(), typeof(string));
            });

        // Href and the registrations after it follow the same getter and setter pattern as Charset
        // and differ only in the key and the property they touch.
        builder.fazh(StringTable.xmn(-74943696),
            ValueKind.ReadWrite,
            (element) =>
            {
                return fazb(element.Href);
            },
            (element, value) =>
            {
                element.Href = (string)Convert.ChangeType(value.abdk(), typeof(string));
            });
        builder.fazh(StringTable.xmn(-74625585),
            ValueKind.ReadWrite,
            (element) =>
            {
                return fazb(element.Hreflang);
            },
            (element, value) =>
            {
                element.Hreflang = (string)Convert.ChangeType(value.abdk(), typeof(string));
            });
        builder.fazh(StringTable.xmn(-74799193),
            ValueKind.ReadWrite,
            (element) =>
            {
                return fazb(element.Media);
            },
            (element, value) =>
            {
                element.Media = (string)Convert.ChangeType(value.abdk(), typeof(string));
            });
        builder.fazh(StringTable.xmn(-74625538),
            ValueKind.ReadWrite,
            (element) =>
            {
                return fazb(element.Rel);
            },
            (element, value) =>
            {
                element.Rel = (string)Convert.ChangeType(value.abdk(), typeof(string));
            });
        builder.fazh(StringTable.xmn(-74625548),
            ValueKind.ReadWrite,
            (element) =>
            {
                return fazb(element.Rev);
            },
            (element, value) =>
            {
                element.Rev = (string)Convert.ChangeType(value.abdk(), typeof(string));
            });
        builder.fazh(StringTable.xmn(-74626393),
            ValueKind.ReadWrite,
            (element) =>
            {
                return fazb(element.Target);
            },
            (element, value) =>
            {
                element.Target = (string)Convert.ChangeType(value.abdk(), typeof(string));
            });
        builder.fazh(StringTable.xmn(-74876735),
            ValueKind.ReadWrite,
            (element) =>
            {
                return fazb(element.Type);
            },
            (element, value) =>
            {
                element.Type = (string)Convert.ChangeType(value.abdk(), typeof(string));
            });
    }

    /// <summary>
    /// Used as the Disabled getter in place of a lambda and wraps the flag with fazb in the same
    /// way.
    /// </summary>
    private BindingValue GetDisabled(HtmlLinkElement element)
    {
        return fazb(element.Disabled);
    }
}
