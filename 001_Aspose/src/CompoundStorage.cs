/*
 * Holds a named tree of entries, where each value is either a MemoryStream or a nested
 * CompoundStorage, ordered by a StringLengthComparer and tagged with a Guid. Streams come back
 * rewound to position 0. The Require variants turn a missing entry into an
 * InvalidOperationException.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;

internal sealed class CompoundStorage : SortedList
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private Guid storageId;

  public CompoundStorage()
    : this(Guid.Empty)
  {
  }

  public CompoundStorage(Guid id)
    : base((IComparer) new StringLengthComparer())
  {
    this.storageId = id;
  }

  /// <summary>
  /// Null or empty names are ignored silently. An existing entry under the same name is replaced,
  /// not duplicated.
  /// </summary>
  public void SetStream(string name, MemoryStream stream)
  {
    if (string.IsNullOrEmpty(name))
      return;
    this[(object) name] = (object) stream;
  }

  public void AddChild(string name, CompoundStorage child)
  {
    // SortedList.Add throws ArgumentException if the name already exists, unlike SetStream, which
    // overwrites.
    this.Add((object) name, (object) child);
  }

  /// <summary>
  /// Returns null when the name is missing or maps to a child storage. Otherwise it resets Position
  /// so each caller reads from the start.
  /// </summary>
  public MemoryStream OpenStream(string name)
  {
    MemoryStream key = this[(object) name] as MemoryStream;
    if (key != null)
      key.Position = 0L;
    return key;
  }

  public MemoryStream RequireStream(string name)
  {
    MemoryStream memoryStream = this.OpenStream(name);
    if (memoryStream == null)
      throw new InvalidOperationException(StringTable.xjd(-301933609) + name + StringTable.xjd(-301933764));
    return memoryStream;
  }

  public CompoundStorage GetChild(string name)
  {
    // Returns null for a missing name, but the cast throws InvalidCastException if the name holds
    // a stream.
    return (CompoundStorage) this[(object) name];
  }

  public CompoundStorage RequireChild(string name)
  {
    CompoundStorage child = this.GetChild(name);
    if (child == null)
      throw new InvalidOperationException(StringTable.xjd(-301933788) + name + StringTable.xjd(-301239419));
    return child;
  }

  public Guid GetStorageId()
  {
    return this.storageId;
  }

  public void SetStorageId(Guid id)
  {
    this.storageId = id;
  }
}
