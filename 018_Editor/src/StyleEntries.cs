/// <summary>
/// Finds or creates the stylesheet block for an element and returns its declarations, and compares
/// new declarations against existing ones. Two variants select the block either by the element's id
/// or by its tag name paired with a generated name. Both replace a found block's contents when
/// declarations are given. RemoveMatching drops unchanged entries in place, while ExcludeUnchanged
/// copies the changed ones into a new collection.
/// </summary>
internal static class StyleEntries {
    /// <summary>
    /// element and stylesheet must be non-null, but declarations may be null. With a found block,
    /// null means "read its contents"; with no block, it means "start with a new empty collection".
    /// </summary>
    internal static DeclarationCollection GetOrCreateEntries(HtmlNode element, DeclarationCollection declarations, CssStylesheet stylesheet) {
        if (element == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069112113));
        }
        if (stylesheet == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069112124));
        }
        string id;
        // The attribute name comes from StringResolver. When the element lacks that attribute, a
        // NameGenerator name is written back as its id, so the element carries the same id the
        // selector below uses.
        if (element.GetAttributes().Contains(StringResolver.Resolve(-1069087564))) {
            id = element.GetAttributes().GetId(true);
        }
        else {
            id = NameGenerator.GetFor(element);
            element.GetAttributes().SetId(id);
        }
        SelectorGroup selector = SelectorGroup.FromSimple(new Identifier(id));
        // A null result means no block has this selector yet, so one is built and added further
        // down.
        StyleBlock block = stylesheet.GetDeclaration(selector, false);
        DeclarationCollection entries;
        if (block != null) {
            if (declarations == null) {
                entries = block.GetContents();
            }
            else {
                // Given declarations replace the block's contents rather than merging with them.
                block.SetContents(declarations);
                entries = declarations;
            }
        }
        else {
            entries = ((declarations == null) ? new DeclarationCollection() : declarations);
            block = new StyleBlock(selector, entries);
            stylesheet.TryAddItem(block);
        }
        return entries;
    }

    internal static DeclarationCollection GetOrCreateEntriesByName(HtmlNode element, DeclarationCollection declarations, CssStylesheet stylesheet) {
        if (element == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069112111));
        }
        if (stylesheet == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069112082));
        }
        string name = NameGenerator.GetFor(element);
        // Unlike the id variant, this method does not add the generated name. The element must
        // already carry it in its class list, or an InvalidOperationException is thrown.
        if (!element.GetAttributes().GetClassList().Contains(name)) {
            throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069112069), element.GetTagName(), name, element.GetAttributes().GetClassList().GetValue()));
        }
        // Pairs the tag name with the generated name to form the selector.
        ValueList2 selector = new ValueList2(new LiteralValue(element.GetTagName()), new IdSelector(name));
        StyleBlock block = stylesheet.GetDeclaration(selector, false);
        DeclarationCollection entries;
        if (block != null) {
            if (declarations == null) {
                entries = block.GetContents();
            }
            else {
                block.SetContents(declarations);
                entries = declarations;
            }
        }
        else {
            entries = ((declarations == null) ? new DeclarationCollection() : declarations);
            block = new StyleBlock(selector, entries);
            stylesheet.TryAddItem(block);
        }
        return entries;
    }

    /// <summary>
    /// Removes from declarations every entry whose key exists in existing with an equal value, and
    /// returns how many it removed. A key found with a value of another type throws, leaving any
    /// earlier removals in place.
    /// </summary>
    internal static int RemoveMatching(DeclarationCollection existing, DeclarationCollection declarations) {
        if (existing == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069112235));
        }
        if (declarations == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069112222));
        }
        int removed = 0;
        int index = 0;
        while (index < declarations.Count) {
            IOptionalValue declaration = declarations[index];
            if (existing.Contains(declaration.Key())) {
                IOptionalValue current = existing[declaration.Key()];
                if (declaration.GetType() != current.GetType()) {
                    throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069112193), new object[] {
                        declaration.Key(),
                        declaration.GetType().FullName,
                        current.GetType().FullName
                    }));
                }
                if (declaration.Equals(current)) {
                    // The post-decrement plus the index++ below keep the index on the same slot,
                    // which now holds the next entry. With [a, b, c] and a removed, b is tested
                    // next at index 0.
                    declarations.RemoveAt(index--);
                    removed++;
                }
            }
            index++;
        }
        return removed;
    }

    /// <summary>
    /// Leaves both inputs unchanged and returns a new collection of the entries whose key is new or
    /// whose value differs. It applies the same type check as RemoveMatching.
    /// </summary>
    internal static DeclarationCollection ExcludeUnchanged(DeclarationCollection existing, DeclarationCollection declarations) {
        if (existing == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069111320));
        }
        if (declarations == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069111323));
        }
        DeclarationCollection changed = new DeclarationCollection();
        for (int i = 0; i < declarations.Count; i++) {
            IOptionalValue declaration = declarations[i];
            if (!existing.Contains(declaration.Key())) {
                changed.Add(declaration);
            }
            else {
                IOptionalValue current = existing[declaration.Key()];
                if (declaration.GetType() != current.GetType()) {
                    throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069112193), new object[] {
                        declaration.Key(),
                        declaration.GetType().FullName,
                        current.GetType().FullName
                    }));
                }
                if (!declaration.Equals(current)) {
                    changed.Add(declaration);
                }
            }
        }
        return changed;
    }
}
