/// <summary>
/// Supplies an enumerable sequence of IExtendedWriter items.
/// </summary>
internal interface IIrxSource {
    System.Collections.Generic.IEnumerable<IExtendedWriter> GetItems();
}
