/*
 * Reads and writes a binary table laid out as a 16-bit section count, then every BinaryRecord8
 * header, then each section's PropertyTable items in section order. Reading fills each section's
 * item array in place, so the array length comes from the BinaryRecord8 itself.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class RecordTable4: BinaryRecord10
{
  private short count;

  private List<BinaryRecord8> sections = new List<BinaryRecord8>();

  public RecordTable4()
  {
  }

  public List<BinaryRecord8> GetSections()
  {
    return this.sections;
  }

  protected override void ReadContent(BinaryReader reader)
  {
    // The count is a signed 16-bit value, so a negative count reads no sections.
    this.count = reader.ReadInt16();
    for (int i = 0; i < (int)this.count; i++)
    {
      BinaryRecord8 section = new BinaryRecord8();
      section.ReadFrom(reader);
      this.sections.Add(section);
    }
    // Item tables come after all headers, not after each one, so every header is read before any
    // table.
    foreach (BinaryRecord8 record in this.sections)
    {
      // For example, two sections with item arrays of length 3 and 1 read four PropertyTables:
      // three for the first section, then one for the second.
      for (int j = 0; j < record.GetItems().Length; j++)
      {
        PropertyTable table = new PropertyTable();
        table.ReadFrom(reader);
        record.GetItems()[j] = table;
      }
    }
  }

  protected override void WriteContent(BinaryWriter writer)
  {
    // Writes the same order that ReadContent expects: the count, then the headers, then the
    // tables.
    writer.Write((short)this.sections.Count);
    foreach (BinaryRecord8 section in this.sections)
    {
      section.WriteTo(writer);
    }
    foreach (BinaryRecord8 section in this.sections)
    {
      for (int i = 0; i < section.GetItems().Length; i++)
        section.GetItems()[i].WriteTo(writer);
    }
  }
}
