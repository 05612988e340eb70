/// <summary>
/// Loads a package of parts from a file or stream and writes them back. Loading turns every entry
/// into an ImagePart, then reads a content-types part from among them into a key-to-type map and
/// assigns each part's type before calling sby(). Save writes every part's stream under its path
/// with leading slashes removed.
/// </summary>
internal sealed class PackageReader2 : BaseCollection
{
  public PackageReader2()
  {
  }

  public PackageReader2(string path)
  {
    // FileShare.ReadWrite lets other processes keep the file open for writing while it is read.
    using (System.IO.Stream stream = (System.IO.Stream) new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
      this.Load(stream);
  }

  public PackageReader2(System.IO.Stream stream) => this.Load(stream);

  public override void Save(System.IO.Stream stream)
  {
    PackageWriter writer = new PackageWriter(stream);
    foreach (ImagePart part in (System.Collections.IEnumerable) this.sbz())
    {
      // Each stream is rewound so the whole part is written even if it was read earlier.
      part.hpu().Position = 0L;
      writer.AddEntry(PackageReader2.TrimLeadingSlash(part.hpr()), part.hpu());
    }
    writer.Save();
  }

  private void Load(System.IO.Stream stream)
  {
    this.ReadEntries(stream);
    System.Collections.Hashtable map = this.ReadContentTypes();
    this.ApplyContentTypes(map);
    this.sby();
  }

  private void ReadEntries(System.IO.Stream stream)
  {
    PackageEnumerator enumerator = new PackageEnumerator(stream);
    while (enumerator.Advance())
    {
      // Paths get a fixed prefix and forward slashes; the content type starts empty and is filled
      // in by ApplyContentTypes.
      ImagePart part = new ImagePart(PackageReader2.ToEntryPath(enumerator.ReadContent()), string.Empty);
      this.sbz().wcy(part);
      part.hpr(enumerator.ReadStream());
      part.hpu().Position = 0L;
    }
  }

  private System.Collections.Hashtable ReadContentTypes()
  {
    System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
    ImagePart part = this.sbz(StringTable.GetString2(-231351391));
    // Without a content-types part the map is empty, so ApplyContentTypes sets every part's type
    // to null.
    if (part == null)
      return hashtable;
    XmlRecordReader reader = new XmlRecordReader(part.hpu());
    while (reader.FindElement(StringTable.GetString2(-231414957)))
    {
      string str = reader.CurrentElementName();
      if (str == StringTable.GetString2(-231412740))
        PackageReader2.ReadDefaultMapping(reader, hashtable);
      else if (str == StringTable.GetString2(-231414820))
        PackageReader2.ReadOverrideMapping(reader, hashtable);
      else
        reader.SkipElement();
    }
    return hashtable;
  }

  /// <summary>
  /// Keeps the last value seen for each of the two attributes and stores the pair only when both
  /// are non-empty; a later mapping for the same key replaces an earlier one.
  /// </summary>
  private static void ReadDefaultMapping(XmlRecordReader reader, System.Collections.Hashtable map)
  {
    string value = (string) null;
    string key = (string) null;
    while (reader.HasMoreText())
    {
      string str = reader.CurrentElementName();
      if (str == StringTable.GetString2(-231414814))
        key = reader.CurrentText();
      else if (str == StringTable.GetString2(-231414798))
        value = reader.CurrentText();
    }
    if (!DataConversionHelper.HasContent(value) || !DataConversionHelper.HasContent(key))
      return;
    map[(object) key] = (object) value;
  }

  /// <summary>
  /// Same rules as ReadDefaultMapping, but the key comes from a different attribute name.
  /// </summary>
  private static void ReadOverrideMapping(XmlRecordReader reader, System.Collections.Hashtable map)
  {
    string value = (string) null;
    string key = (string) null;
    while (reader.HasMoreText())
    {
      string str = reader.CurrentElementName();
      if (str == StringTable.GetString2(-231414829))
        key = reader.CurrentText();
      else if (str == StringTable.GetString2(-231414798))
        value = reader.CurrentText();
    }
    if (!DataConversionHelper.HasContent(value) || !DataConversionHelper.HasContent(key))
      return;
    map[(object) key] = (object) value;
  }

  /// <summary>
  /// A part's type is looked up first by hpr() and, if that gives nothing, by its current hpt()
  /// value; when both miss, hpt is set to that second result, possibly null.
  /// </summary>
  private void ApplyContentTypes(System.Collections.Hashtable map)
  {
    foreach (ImagePart part in (System.Collections.IEnumerable) this.sbz())
    {
      string str = (string) map[(object) part.hpr()];
      if (!DataConversionHelper.HasContent(str))
        str = (string) map[(object) part.hpt()];
      part.hpt(str);
    }
  }

  private static string TrimLeadingSlash(string path) => path.TrimStart('/');

  private static string ToEntryPath(string path) => StringTable.GetString2(-231419428) + path.Replace('\\', '/');
}
