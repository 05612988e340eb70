/// <summary>
/// Binary record holding a one-byte size followed by SprmEntry items that fill that many bytes.
/// Reading derives the item list from the size, but writing emits the stored size as is. After
/// items change, RecalculateLength must run before writing.
/// </summary>
internal sealed class SizedItemList : BinaryRecord10
{
   private short length;
   private System.Collections.Generic.List<SprmEntry> items;
   internal SizedItemList()
   {
      items = new System.Collections.Generic.List<SprmEntry>();
   }
   internal short GetLength()
   {
      return length;
   }
   internal void SetLength(short value)
   {
      length = value;
   }
   internal System.Collections.Generic.List<SprmEntry> GetItems()
   {
      return items;
   }
   protected override void ReadContent(System.IO.BinaryReader reader)
   {
      length = BinaryHelper.ReadUInt8(reader);
      // Entries are read until the stream reaches this end. items is not cleared first, so reading
      // twice appends.
      long end = reader.BaseStream.Position + length;
      while (reader.BaseStream.Position < end)
      {
         SprmEntry entry = new SprmEntry();
         entry.ReadFrom(reader);
         items.Add(entry);
      }
   }
   protected override void WriteContent(System.IO.BinaryWriter writer)
   {
      BinaryHelper.WriteByte(writer, length);
      foreach (SprmEntry entry in GetItems())
      {
         entry.WriteTo(writer);
      }
   }
   /// <summary>
   /// Equal means the same stored length and pairwise equal items in the same order.
   /// </summary>
   public override bool Equals(object obj)
   {
      SizedItemList other = obj as SizedItemList;
      if (other == null)
      {
         return false;
      }
      if (!length.Equals(other.length))
      {
         return false;
      }
      if (items.Count != other.items.Count)
      {
         return false;
      }
      for (int i = 0; i < GetItems().Count; i++)
      {
         if (!items[i].Equals(other.items[i]))
         {
            return false;
         }
      }
      return true;
   }
   internal void RecalculateLength()
   {
      // Sums each entry's total size; for example, entries of 3 and 4 bytes give 7.
      length = 0;
      foreach (SprmEntry entry in items)
      {
         length += entry.GetTotalSize();
      }
   }
}
