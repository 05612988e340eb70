/// <summary>
/// Groups three accessors that return a header block, provider details and a layout owner.
/// </summary>
interface IDescriptor {
  HeaderBlock Label();
  ProviderBase Details();
  LayoutInfo Owner();
}
