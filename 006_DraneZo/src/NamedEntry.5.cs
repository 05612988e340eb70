/// <summary>
/// Abstract wvz subclass whose derived types must supply a name.
/// </summary>
internal abstract class NamedEntry : wvz {
  internal abstract string GetName();
}
