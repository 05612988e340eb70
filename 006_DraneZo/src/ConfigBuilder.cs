/// <summary>
/// Builds an ItemFilter fluently, so each call changes the one filter this builder owns and returns
/// the builder for chaining. Create starts empty, CreateBasic adds the Zero kind and the Zero
/// category, and CreateFull fills both lists with every value listed here. Set methods replace a
/// whole list, while Add methods append one value only when it is absent. GetValidationErrors
/// reports any list left empty, and GetStore hands out the filter itself.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Public)]
internal sealed class ConfigBuilder {
    private readonly ItemFilter filter;
    internal ConfigBuilder() {
        filter = new ItemFilter();
    }
    public static ConfigBuilder Create() {
        return new ConfigBuilder();
    }
    public static ConfigBuilder CreateBasic() {
        // Kinds are added before categories, giving one entry in each list.
        return new ConfigBuilder().AddRtwZero().AddYxyZero();
    }
    public static ConfigBuilder CreateFull() {
        return new ConfigBuilder().SetAllRtwTypes().SetAllYxyTypes();
    }
    public ConfigBuilder SetAllYxyTypes() {
        // Replaces the category list wholesale, so any categories added earlier through the Add
        // methods are dropped.
        filter.SetCategories(new System.Collections.Generic.List<CategoryInfo>() { CategoryInfo.Zero, CategoryInfo.One, CategoryInfo.Two });
        return this;
    }
    public ConfigBuilder AddYxyZero() {
        // The Contains guard keeps the category list free of duplicates when the same Add method
        // is called twice.
        if (!filter.GetCategories().Contains(CategoryInfo.Zero)) {
            filter.GetCategories().Add(CategoryInfo.Zero);
        }
        return this;
    }
    public ConfigBuilder AddYxyOne() {
        if (!filter.GetCategories().Contains(CategoryInfo.One)) {
            filter.GetCategories().Add(CategoryInfo.One);
        }
        return this;
    }
    public ConfigBuilder AddYxyTwo() {
        if (!filter.GetCategories().Contains(CategoryInfo.Two)) {
            filter.GetCategories().Add(CategoryInfo.Two);
        }
        return this;
    }
    public ConfigBuilder SetAllRtwTypes() {
        // The kinds are stored in this listed order, One through Three, then Zero, then Four, not
        // in numeric order.
        filter.SetKinds(new System.Collections.Generic.List<ItemKind6>() { ItemKind6.One, ItemKind6.Two, ItemKind6.Three, ItemKind6.Zero, ItemKind6.Four });
        return this;
    }
    public ConfigBuilder AddRtwOne() {
        // HasKind guards the append so repeated calls leave a single One entry.
        if (!filter.HasKind(ItemKind6.One)) {
            filter.GetKinds().Add(ItemKind6.One);
        }
        return this;
    }
    public ConfigBuilder AddRtwTwo() {
        if (!filter.HasKind(ItemKind6.Two)) {
            filter.GetKinds().Add(ItemKind6.Two);
        }
        return this;
    }
    public ConfigBuilder AddRtwThree() {
        if (!filter.HasKind(ItemKind6.Three)) {
            filter.GetKinds().Add(ItemKind6.Three);
        }
        return this;
    }
    public ConfigBuilder AddRtwFour() {
        if (!filter.HasKind(ItemKind6.Four)) {
            filter.GetKinds().Add(ItemKind6.Four);
        }
        return this;
    }
    public ConfigBuilder AddRtwZero() {
        if (!filter.HasKind(ItemKind6.Zero)) {
            filter.GetKinds().Add(ItemKind6.Zero);
        }
        return this;
    }
    public ConfigBuilder SetStrings(string[] values) {
        // The array is passed through as given, so a null array reaches SetTags unchanged.
        filter.SetTags(values);
        return this;
    }
    /// <summary>
    /// Returns an empty list when both lists hold at least one entry. Otherwise it returns one
    /// message per empty list, with the category message first.
    /// </summary>
    internal System.Collections.Generic.List<string> GetValidationErrors() {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        if (filter.GetCategories().Count == 0) {
            list.Add(StringDecoder2.GetString(1580449560));
        }
        if (filter.GetKinds().Count == 0) {
            list.Add(StringDecoder2.GetString(1580449583));
        }
        return list;
    }
    /// <summary>
    /// Returns the builder's own filter, so builder calls made afterwards still change what the
    /// caller holds.
    /// </summary>
    internal ItemFilter GetStore() {
        return filter;
    }
}
