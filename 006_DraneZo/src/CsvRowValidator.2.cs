/*
 * Checks elements selected by a looked-up name and returns a binding for each problem found. When
 * StringSpans.hbak is true for an element's content, that element gets one binding. Otherwise,
 * non-empty content without commas is reported, and so is any content whose comma-split field
 * count falls outside 7 to 15. After all elements are checked, repeated field values across all of
 * them add one more binding.
 */
using System.Linq;
using System.Collections.Generic;

sealed class CsvRowValidator : NamedProvider, IItemProvider
{
    public CsvRowValidator()
        : base(StringTable5.Lookup(-845018636), StringTable5.Lookup(-845018751))
    {
        gqsr(StringTable5.Lookup(-845018723));
        SetAliases(new [] { StringTable5.Lookup(-844710035) });
    }

    internal override IList<ElementBinding> GetItems(Context4 model)
    {
        var bindings = new List < ElementBinding >();
        var elements = from node in model.__n09ebcd1c293224793a4ebbe0(StringTable5.Lookup(-845018512)) let elem = node as PageElement select elem;
        List < string > values = new List<string>();
        foreach (var element in elements)
        {
            if (StringSpans.hbak(element.Content))
            {
                bindings.Add(new ElementBinding(this, StringTable5.Lookup(-845018751), new ObjectKindWrapper(element)));
            }
            else
            {
                // Content without commas splits into a single part, so "abc" gets this binding and
                // also the count binding below.
                if (element.Content.Length > 0 && !element.Content.Contains(','))
                {
                    bindings.Add(new ElementBinding(this, StringTable5.Lookup(-845018604), new ObjectKindWrapper(element)));
                }

                // Split keeps empty fields, so "a,,b" gives three parts, one of them empty.
                string[] parts = element.Content.Split(new [] { ',' });

                // The bounds are inclusive: 7 and 15 fields pass, while 6 or 16 fields are
                // reported.
                if (parts.Length < 7 || parts.Length > 15)
                {
                    bindings.Add(new ElementBinding(this, StringTable5.Lookup(-845018751), new ObjectKindWrapper(element)));
                }

                if (parts.Length > 0)
                {
                    // Values from every element are pooled, so a duplicate can span two different
                    // elements.
                    values.AddRange(parts);
                }
            }
        }

        // Empty fields count as values too, so two empty fields anywhere trigger this binding.
        if (values.GroupBy(val => val).Where(val => val.Count() > 1).Select(val => val.Key).Any())
        {
            // The document element is the fallback target when the lookup below finds no element.
            ObjectKindWrapper target = new ObjectKindWrapper(model.DocumentElement);
            var firstElement = (HtmlElement)model.gwwj(StringTable5.Lookup(-844871654)).FirstOrDefault();
            if (firstElement != null)
            {
                target = new ObjectKindWrapper(firstElement);
            }

            bindings.Add(new ElementBinding(this, StringTable5.Lookup(-845018569),  target));
        }

        return bindings;
    }
}
