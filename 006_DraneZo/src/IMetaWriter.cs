/// <summary>
/// Writes two dictionaries through an AttributeWriter.
/// </summary>
internal interface IMetaWriter {
void Write(AttributeWriter p0, System.Collections.IDictionary p1, System.Collections.IDictionary p2);
}
