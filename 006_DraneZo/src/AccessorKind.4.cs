/// <summary>
/// Distinguishes three accessor kinds: a plain data value, a getter, or a setter.
/// </summary>
internal enum AccessorKind {
     Data,
     Get,
     Set,
}
