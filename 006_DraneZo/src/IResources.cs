/// <summary>
/// Builds arrays of ItemDescriptor2 entries and of ItemDescriptor4 link entries.
/// </summary>
internal interface IResources {
    ItemDescriptor2[] BuildEntries();
    ItemDescriptor4[] BuildLinkEntries();
}
