/*
 * Checks space-separated id lists in one element attribute against the ids of tagged items on the
 * same node. GetItems takes the nodes that context.gwwj returns for the alias and keeps those with
 * text or any tagged child items. For each element carrying the attribute, it splits the value on
 * spaces. An empty value, a token matching no id, and a token matching several ids each add an
 * ElementBinding with its own message.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ReferenceValidator : NamedProvider, IItemProvider {
    /// <summary>
    /// The alias set here is the same table entry that GetItems passes to gwwj.
    /// </summary>
    public ReferenceValidator() : base(StringTable5.Lookup(-845015460), StringTable5.Lookup(-845015454)) {
        gqsr(StringTable5.Lookup(-845015430));
        SetAliases(new [] { StringTable5.Lookup(-844717856) });
    }
    internal override IList<ElementBinding> GetItems(Context4 context) {
        pjz pdfDocument = null;
        var result = new List<ElementBinding>();
        var pages = context.gwwj(StringTable5.Lookup(-844717856));
        foreach (pjz page in pages.Where(p => !string.IsNullOrEmpty(p.TextContent) || p.fgro(StringTable5.Lookup(-844683860)).Any())) {
            pdfDocument = page;
            var iterator = pdfDocument.__n09ebcd1c293224793a4ebbe0(StringTable5.Lookup(-845015333));
            foreach (var formField in iterator.Select(item => (HtmlElement)item).Where(element => element.fgrg(StringTable5.Lookup(-845015478)))) {
                string tu = formField.fgra(StringTable5.Lookup(-845015478));
                var tooltip = new ObjectKindWrapper(formField);
                if (string.IsNullOrEmpty(tu)) {
                    result.Add(new ElementBinding(this, StringTable5.Lookup(-845015454), tooltip));
                    continue;
                }
                // Split(' ') keeps empty tokens from repeated spaces, and each one is looked up
                // like any other name.
                string[] fks = tu.Split(' ');
                for (int i = 0; i < fks.Length; ++i) {
                    string name = fks[i];
                    var tags = pdfDocument.fgro(StringTable5.Lookup(-844683860)).Where(t => t.Id == name);
                    if (!tags.Any()) {
                        result.Add(new ElementBinding(this, StringTable5.Lookup(-845015313), tooltip));
                        continue;
                    }
                    if (tags.Count() > 1) {
                        result.Add(new ElementBinding(this, StringTable5.Lookup(-845015419), tooltip));
                    }
                }
            }
        }
        return result;
    }
}
