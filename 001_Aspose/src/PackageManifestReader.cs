/// <summary>
/// Reads an XML entry of a zip archive into a ChartDataSource2. It returns null when the entry
/// can't be opened or its root element is empty. The reader walks three levels: under the root,
/// only children with one specific name are entered. Inside those, one child kind fills a
/// ResultBundle header with a title value and one RecordItem per matching element, keeping each
/// element's id attribute. Another child kind adds one SeriesItem per matching child. Every other
/// element is skipped whole, and the reader is closed in all cases.
/// </summary>
internal sealed class PackageManifestReader {
  public static ChartDataSource2? ReadManifest(ZipArchive archive, string entryName) {
    XmlTokenReader? reader = StreamHelper.OpenEntry(archive, entryName, true);
    if (reader == null) {
      return null;
    }
    try {
    reader.MoveToContent();
    if (reader.IsEmptyElement()) {
      reader.SkipElementContent();
      return null;
    }
    ChartDataSource2 source = new ChartDataSource2();
    // Moves past the root start tag so that AdvanceToStart walks the root's children.
    reader.Read();
    while (DocumentHelpers.AdvanceToStart(reader)) {
      if (reader.GetQualifiedName() == StringTable.GetString(-301426606)) {
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader)) {
          if (reader.GetQualifiedName() == StringTable.GetString(-301357924)) {
            reader.Read();
            ResultBundle header = new ResultBundle();
            // If the header element appears more than once, each later one replaces Header, and
            // earlier records are lost with it.
            source.Header = header;
            while (DocumentHelpers.AdvanceToStart(reader)) {
              string name = reader.GetQualifiedName();
              if (name == StringTable.GetString(-301426609)) {
                header.Title = reader.ReadValueString();
                reader.SkipElementContent();
              }
              else if (name == StringTable.GetString(-301426245)) {
                RecordItem item = new RecordItem();
                header.Records.Add(item);
                item.Id = reader.GetAttributeValue(StringTable.GetString(-301426256), null);
                reader.SkipElementContent();
              }
              else {
                reader.SkipElementContent();
              }
            }
          }
          else if (reader.GetQualifiedName() == StringTable.GetString(-301426270)) {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader)) {
              if (reader.GetQualifiedName() == StringTable.GetString(-301426273)) {
                SeriesItem series = new SeriesItem();
                // Series items take no data from their element, so only their count reflects the
                // XML.
                source.Items.Add(series);
                reader.SkipElementContent();
              }
              else {
                reader.SkipElementContent();
              }
            }
          }
          else {
            reader.SkipElementContent();
          }
        }
      }
      reader.SkipElementContent();
    }
    return source;
    }
    finally {
      reader.Close();
    }
  }
}
