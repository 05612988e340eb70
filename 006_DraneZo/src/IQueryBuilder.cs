/// <summary>
/// Builds a Value2 result in strict or non-strict mode and can report whether it is empty.
/// BuildWithGroups also takes font sources grouped under int keys, a source map and a merge flag,
/// and Link relates two FontSource2 objects.
/// </summary>
internal interface IQueryBuilder {
    Value2 Build(bool strict);
    bool IsEmpty();
    Value2 BuildWithGroups(grb<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<FontSource2>>> groups, System.Collections.Generic.Dictionary<int, FontSource2> sources, bool merge, bool strict);
    void Link(FontSource2 first, FontSource2 second);
}
