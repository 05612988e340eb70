/*
 * Reads and writes a record as three parts, header, body and footer, each handled by its own
 * serializer.
 */
using System.IO;

internal sealed class BinarySerializer : SerializableBase
{
  private HeaderSerializer header = new HeaderSerializer();
  private BodySerializer body = new BodySerializer();
  private FooterSerializer footer = new FooterSerializer();

  /// <summary>
  /// The read order must match the write order below, since each part consumes bytes from the same
  /// stream.
  /// </summary>
  protected override void ReadFields(BinaryReader reader)
  {
    this.header.__nab2fd1989c4418857b2d759b(reader);
    this.body.__nab2fd1989c4418857b2d759b(reader);
    this.footer.__nab2fd1989c4418857b2d759b(reader);
  }

  protected override void WriteFields(BinaryWriter writer)
  {
    this.header.__n2c7d4133c4e67b35ca3aba92(writer);
    this.body.__n2c7d4133c4e67b35ca3aba92(writer);
    this.footer.__n2c7d4133c4e67b35ca3aba92(writer);
  }
}
