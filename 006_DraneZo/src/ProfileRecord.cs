/*
 * Holds three text values and exposes them as three property entries in a fixed order, with no
 * nested nodes; Validate reports the stored isValid flag.
 */
#pragma warning disable
using System.Collections.Generic;

internal sealed class ProfileRecord : IValidatable3, IGlyphTables {
    private string primaryText;

    private string secondaryText;

    private string tertiaryText;

    private bool isValid;

    internal string GetPrimaryText() {
        return this.primaryText;
    }

    internal void SetPrimaryText(string value) {
        this.primaryText = value;
    }

    internal string GetSecondaryText() {
        return this.secondaryText;
    }

    internal void SetSecondaryText(string value) {
        this.secondaryText = value;
    }

    internal string GetTertiaryText() {
        return this.tertiaryText;
    }

    internal void SetTertiaryText(string value) {
        this.tertiaryText = value;
    }

    public bool Validate() {
        return this.isValid;
    }

    public PropertyEntry2[] GetTablesA() {
        // Entries are rebuilt on each call, so later setter calls show up in the next result; null
        // texts are passed through unchanged.
        System.Collections.Generic.List<PropertyEntry2> entries = new System.Collections.Generic.List<PropertyEntry2>();
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719538), this.primaryText));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719241), this.secondaryText));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580718255), this.tertiaryText));
        return entries.ToArray();
    }

    public ConfigNode2[] GetTablesB() {
        // A fresh empty array is returned each time because the record has no child nodes.
        return new ConfigNode2[0];
    }
}
