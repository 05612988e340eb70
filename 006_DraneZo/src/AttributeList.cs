/// <summary>
/// Abstract contract for a list of named attributes that can be queried by name or by index,
/// toggled, resized and captured as a snapshot. Subclasses supply all of its behaviour, and because
/// its length is a uint, a negative size cannot be expressed.
/// </summary>
abstract class AttributeList {
  public abstract bool Contains(string name);
  public abstract AttributeList Find(string name);
  public abstract bool Toggle(string name, bool force);
  public abstract bool IsEmpty();
  public abstract bool IsFrozen();
  public abstract uint Length();
  public abstract void SetLength(uint length);
  public abstract AttributeList this[uint index] { get; }
  public abstract object Snapshot();
}
