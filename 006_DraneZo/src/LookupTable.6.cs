using System;

/// <summary>
/// A serializable lookup table built on the common store.
/// </summary>
[Serializable]
internal sealed class LookupTable : StoreBase
{
}
