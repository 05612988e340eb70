using System;

/// <summary> Base of the operations created by type index. </summary>
internal abstract class OperationBase2 {
  /// <summary>
  /// The 10 names are kept in the same index order as OperationTypes.
  /// </summary>
  public static readonly System.String[] TypeNames = new System.String[10]{StringTable5.Lookup(-844871659), StringTable5.Lookup(-844871438), StringTable5.Lookup(-844871654), StringTable5.Lookup(-844871633), StringTable5.Lookup(-844871628), StringTable5.Lookup(-844871545), StringTable5.Lookup(-844871623), StringTable5.Lookup(-844749392), StringTable5.Lookup(-844871474), StringTable5.Lookup(-844871469) };
  /// <summary>
  /// Entry i is the type that Create(i) returns. Keep both arrays and the switch in step.
  /// </summary>
  public static readonly System.Type[] OperationTypes = new System.Type[10]{typeof(IndexTable), typeof(GlyphTable), typeof(HeaderTable), typeof(LocationTable), typeof(MetricsTable), typeof(FontWeightTable), typeof(FontHeader4), typeof(NameTable2), typeof(FileHeader), typeof(PostTable)};
  private ExtensionHost host;
  /// <summary>
  /// Despite its name, this field holds the reader passed to Attach.
  /// </summary>
  internal BinaryReaderBase writer;
  private bool done;

  public abstract void Perform();
  public abstract string Describe();
  /// <summary> Assign host and reader. </summary>
  public virtual void Attach(ExtensionHost host, BinaryReaderBase reader) {
    this.host = host;
    this.writer = reader;
  }
  /// <summary> Perform the operation from the start of the stream. </summary>
  public virtual void Run() {
    writer.PushPosition();
    writer.SetPosition(0L);
    Perform();
    done = true;
    writer.PopPosition();
  }
  /// <summary> Check if the operation has run. </summary>
  public virtual bool IsDone() { return this.done; }
  /// <summary> Look up another operation by name. </summary>
  public virtual OperationBase2 FindOperation(System.String name) { return this.host.GetEntry(name); }

  public override System.String ToString() {
      return writer + " [Target: " + this.Describe() + " Type: " + this.GetType().FullName + "]";
  }

  /// <summary> Create new element of specified type. </summary>
  public static OperationBase2 Create(int type) {
    switch (type) {
      case 0:
        return new IndexTable();
      case 1:
        return new GlyphTable();
      case 2:
        return new HeaderTable();
      case 3:
        return new LocationTable();
      case 4:
        return new MetricsTable();
      case 5:
        return new FontWeightTable();
      case 6:
        return new FontHeader4();
      case 7:
        return new NameTable2();
      case 8:
        return new FileHeader();
      case 9:
        return new PostTable();
    }
    // Any type outside 0 to 9 yields null, so callers must check the result.
    return null;
  }
}
