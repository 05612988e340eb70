/// <summary>
/// Delegate that builds a Handle from a descriptor, a target object and a name.
/// </summary>
internal delegate Handle HandleFactory(Descriptor descriptor, object target, string name);
