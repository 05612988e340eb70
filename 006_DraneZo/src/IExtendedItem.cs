/// <summary>
/// XMP property that is also an avk and reports whether it is extended.
/// </summary>
internal interface IExtendedItem : IXmpProperty, avk {
  bool IsExtended();
}
