/// <summary>
/// Async renderer that selects elements by nqa selectors and reads named values of a tyl-derived
/// type.
/// </summary>
internal interface IStyleSource : IAsyncRenderer {
  System.Collections.Generic.List<ElementNode> Select(System.Collections.Generic.List<nqa> selectors);
  TValue GetValue<TValue>(string name) where TValue : tyl;
}
