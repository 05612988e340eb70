using System.Collections.ObjectModel;

/// <summary>
/// Represents a collection of <see cref="Detail"/> items.
/// </summary>
internal sealed class WiCollection : Collection<Detail> {
}
