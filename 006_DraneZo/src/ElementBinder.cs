/*
 * Stores a glyph list, a key and a flag; BindElements fetches a glyph array for the key from a
 * document node and gives element i the font array[i].
 */
using System.Collections.Generic;

#nullable enable
internal sealed class ElementBinder {
    /// <summary>
    /// Null until SetElements runs, so GetElements and BindElements need that call first.
    /// </summary>
    private List<GlyphInfo3> elements = null!;
    private string? key;
    private bool enabled;

    public List<GlyphInfo3> GetElements() {
        return this.elements;
    }

    public void SetElements(List<GlyphInfo3> value) {
        this.elements = value;
    }

    public string? GetKey() {
        return this.key;
    }

    public void SetKey(string? value) {
        this.key = value;
    }

    public bool GetEnabled() {
        return this.enabled;
    }

    public void SetEnabled(bool value) {
        this.enabled = value;
    }

    public void BindElements(IDocumentNode3 pdf) {
        GlyphInfo[] array = pdf.__n9fb6c0d7dbe8a663769fabd7().__n34e98bf363785784527f5c5f(this.GetKey());
        // If the fetched array is shorter than the list, array[i] throws.
        for (int i = 0; i < this.GetElements().Count; i++) {
            this.GetElements()[i].SetFont(array[i]);
        }
    }
}
#nullable restore
