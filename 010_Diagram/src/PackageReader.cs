/// <summary>
/// Reads parts from a package through a PackageReader2 opened from a path or a stream, looking
/// parts up by name with sby. Lookups follow a part's relationship entries from hpw(), resolving
/// each target name with BaseCollection.sbz from the part's hpr() and the entry's location.
/// CollectForeignData walks these relationships recursively and gathers image and object data into
/// ForeignDataHolder instances, keyed by relationship key.
/// </summary>
internal sealed class PackageReader {

  private PackageReader2 inn;

  #region 構築

  public PackageReader(string path) {
    inn = new PackageReader2(path);
  }

  public PackageReader(System.IO.Stream stream) {
    inn = new PackageReader2(stream);
  }

  #endregion

  /// <summary>
  /// Returns an empty array rather than null when the fixed part is missing.
  /// </summary>
  public byte[] GetThumbnailBytes() {
    ImagePart sbx = inn.sby(StringTable.GetString2(-231303007));
    if (sbx != null)
      return DataConversionHelper.ReadAllBytes(sbx.hpu());
    return new byte[0];
  }

  public System.IO.Stream GetPartStream(string name) {
    ImagePart sbx = inn.sby(name);
    if (sbx != null)
      return sbx.hpu();
    return null;
  }

  /// <summary>
  /// Matches entries by display name and returns the resolved target path of the first match, or
  /// null when the part or a match is missing.
  /// </summary>
  public string GetNamedValue(string category, string id) {
    ImagePart sby = inn.sby(category);
    if (sby == null)
      return null;
    foreach (NamedResourceInfo info in sby.hpw())
      if (info.GetDisplayName() == id) {
        string textName = BaseCollection.sbz(sby.hpr(), info.GetLocation());
        return textName;
      }
    return null;
  }

  /// <summary>
  /// The same walk as GetNamedValue, but matching on GetKey.
  /// </summary>
  public string FindPartPath(string category, string type) {
    string result = null;

    ImagePart sby = inn.sby(category);
    if (sby == null)
      return result;
    foreach (NamedResourceInfo info in sby.hpw())
      if (info.GetKey() == type) {
        string textName = BaseCollection.sbz(sby.hpr(), info.GetLocation());
        return textName;
      }
    return result;
  }

  /// <summary>
  /// Also returns null when the resolved path names no part.
  /// </summary>
  public System.IO.Stream FindPartStream(string category, string type) {
    System.IO.Stream result = null;

    ImagePart sby = inn.sby(category);
    if (sby == null)
      return result;
    foreach (NamedResourceInfo info in sby.hpw())
      if (info.GetKey() == type) {
        string textName = BaseCollection.sbz(sby.hpr(), info.GetLocation());
        return GetPartStream(textName);
      }
    return result;
  }

  /// <summary>
  /// Returns null, not an empty table, when the category part is missing; every matching entry adds
  /// to the same table.
  /// </summary>
  public System.Collections.Hashtable CollectForeignData(string category, string type) {
    System.Collections.Hashtable chart = new System.Collections.Hashtable();

    ImagePart document = inn.sby(category);
    if (document == null)
      return null;

    foreach (NamedResourceInfo id in document.hpw())
      if (id.GetKey() == type) {
        CollectFromPart(document, id, chart, null, false);
      }
    return chart;
  }


  /// <summary>
  /// Resolves the relationship target and scans its entries. Entries in the first type group fill
  /// ImageData on the current holder. Entries in the second group start a new holder with
  /// ObjectData and recurse into that part with duplicated set, so image data found below it
  /// attaches to that holder under the object's relationship key.
  /// </summary>
  private void CollectFromPart(ImagePart rels, NamedResourceInfo relationshipType,
      System.Collections.Hashtable hashtable, ForeignDataHolder element, bool duplicated) {
    string name = BaseCollection.sbz(rels.hpr(), relationshipType.GetLocation());
    ImagePart xml = inn.sby(name);

    if (xml == null) {
      return;
    }

    // Leaf case: a target with no entries of its own stores the incoming holder under the
    // relationship key; Hashtable.Add throws if that key is already present.
    if (xml.hpw().eht() == 0 && element != null &&
        hashtable != null) {
      hashtable.Add(relationshipType.GetKey(),
          element);
    }

    foreach (NamedResourceInfo info in xml.hpw()) {
      // Created lazily, so top-level image data gets a holder of its own.
      if (element == null) {
        element = new ForeignDataHolder();
      }

      string name2 = BaseCollection.sbz(xml.hpr(), info.GetLocation());

      ImagePart xml2 = inn.sby(name2);
      if (xml2 != null) {
        if (
            xml2.hps() == StringTable.GetString2(-231351464) ||
            xml2.hps() == StringTable.GetString2(-231349993) ||
            xml2.hps() == StringTable.GetString2(-231351512) ||
            xml2.hps() == StringTable.GetString2(-231351494) ||
            xml2.hps() == StringTable.GetString2(-231459776) ||
            xml2.hps() == StringTable.GetString2(-231414139) ||
            xml2.hps() == StringTable.GetString2(-231351532)) {
          if (hashtable == null) {
            hashtable = new System.Collections.Hashtable();
          }

          if (element.abfn == null) {
            element.abfn = new Aspose.Diagram.ForeignData();
          }
          element.abfn.ImageData = DataConversionHelper.ReadAllBytes(xml2.hpu());
          element.abfn.adve().Add(info.GetLocation(), element.abfn);
          // The relationship key is used when the entry key is already taken, inside a recursion,
          // or when the parent part has one of the listed types; otherwise the entry's own key is
          // used.
          if (hashtable.Contains(info.GetKey())
              || duplicated || xml.hps() == StringTable.GetString2(-231387780)
              || xml.hps() == StringTable.GetString2(-231387892)
              || xml.hps() == StringTable.GetString2(-231387393)
              || xml.hps() == StringTable.GetString2(-231387624)
              || xml.hps() == StringTable.GetString2(-231388323)
              || xml.hps() == StringTable.GetString2(-231388383)
              || xml.hps() == StringTable.GetString2(-231388392)
              || xml.hps() == StringTable.GetString2(-231388028)) {
            hashtable.Add(relationshipType.GetKey(), element);
          }
          else {
            hashtable.Add(info.GetKey(), element);
          }
          // Reset so that the next entry does not reuse this holder.
          element = null;
        }
        else if (xml2.hps() == StringTable.GetString2(-231388176) ||
            xml2.hps() == StringTable.GetString2(-231387780) ||
            xml2.hps() == StringTable.GetString2(-231387892) ||
            xml2.hps() == StringTable.GetString2(-231387393) ||
            xml2.hps() == StringTable.GetString2(-231387624) ||
            xml2.hps() == StringTable.GetString2(-231388323) ||
            xml2.hps() == StringTable.GetString2(-231388383) ||
            xml2.hps() == StringTable.GetString2(-231388392) ||
            xml2.hps() == StringTable.GetString2(-231388028) ||
            xml2.hps() == StringTable.GetString2(-231387916)) {
          element = new ForeignDataHolder();

          element.abfn = new Aspose.Diagram.ForeignData();
          // The format comes from hpt(), falling back to FileFormatType.Unknown; aduz starts as
          // the part's hpr().
          element.abfn.advd(
              Aspose.Diagram.FileFormatUtil.ResolveFileFormatType(xml2.hpt(),
                  Aspose.Diagram.FileFormatType.Unknown)
              );
          element.abfn.aduz = xml2.hpr();
          element.abfn.ObjectData = xml2.hpv().
              ToArray();

          // For this type with an unknown format, the name is read from a stream inside the
          // compound document; any exception leaves aduz as set above.
          if (xml2.hpt() == StringTable.GetString2(-231387169)
              &&
              element.abfn.advk() ==
              Aspose.Diagram.FileFormatType.Unknown) {
            CompoundDocument
                fso
                = null;
            try {
              fso = new CompoundDocument(xml2.hpv());
              PackageFolder root = fso.GetRootStorage();

              System.IO.MemoryStream ms =
                  root.GetStream(StringTable.GetString2(-231446384));

              if (ms != null) {
                // Walks length-prefixed fields with fixed skips. With every length read as 0, the
                // index goes 16, 38, 62, 70, 92, 96, 124, and the name is copied from 130.
                int index = 16;
                byte[] bytes = ms.ToArray();
                int len = BinaryConverter.ReadInt32(bytes, index);
                index += len;

                index += 22;

                len = BinaryConverter.ReadInt32(bytes, index);
                index += len;

                index += 24;

                len = BinaryConverter.ReadInt32(bytes, index + 4);
                index += 4 + len + 4;

                index += 22;
                len = BinaryConverter.ReadInt32(bytes, index);
                index += len + 4;
                index += 28;
                len = BinaryConverter.ReadInt32(bytes, index);

                // The copy runs only when index + 6 + len fits within the array; the bytes are
                // decoded as UTF-16 little-endian.
                if (index >= 0 && len >= 0 && index <= bytes.Length - 6 && len <= bytes.Length - index - 6) {
                  byte[] bytes2 = new byte[len];
                  System.Array.Copy(bytes, index + 6, bytes2, 0, len);

                  element.abfn.aduz = System.Text.Encoding.Unicode.GetString(bytes2);
                }
              }
            }
            catch (System.Exception) {
            }
          }
          // Recurses into the object part itself, passing this holder so that image data below it,
          // or the leaf case, stores it.
          CollectFromPart(xml, info, hashtable, element, true);

          element = null;
        }
      }
    }
  }

  /// <summary>
  /// Collects every part whose hps() equals type, in the order sbz() yields them.
  /// </summary>
  public cho GetPartsByType(string type) {
    cho result = new cho();

    foreach (ImagePart xml in inn.sbz()) {
      if (xml.hps() == type) {
        result.wcy(xml);
      }
    }
    return result;
  }
}
