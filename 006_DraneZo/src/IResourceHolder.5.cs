/// <summary>
/// Holds a readable and writable obx resource, and reports an EnumParser layout strategy.
/// </summary>
internal interface IResourceHolder {
    EnumParser.LayoutStrategy GetLayoutStrategy();
    obx GetResource();
    void SetResource(obx resource);
}
