/// <summary>
/// Представляет список записей, предваряемый общим размером данных.
/// </summary>
internal sealed class EntryList2 : BinaryRecord10
{
    private readonly System.Collections.Generic.List<SprmEntry> items;

    /// <summary>
    /// Создает пустой список записей.
    /// </summary>
    internal EntryList2()
    {
        this.items = new System.Collections.Generic.List<SprmEntry>();
    }

    /// <summary>
    /// Возвращает список записей.
    /// </summary>
    internal System.Collections.Generic.List<SprmEntry> GetItems()
    {
        return this.items;
    } // method: GetItems

    /// <summary>
    /// Выполняет чтение записей.
    /// </summary>
    /// <param name="fileStream">Поток данных.</param>
    protected override void ReadContent(System.IO.BinaryReader fileStream)
    {
        // The size prefix is a signed 16-bit value, so the entries may span at most 32767 bytes; a
        // negative prefix makes the end precede the current position and yields an empty list.
        short size = fileStream.ReadInt16();
        long end = fileStream.BaseStream.Position + size;

        // Entries are read until the stream reaches the end computed from the prefix, so an entry
        // that reads past it ends the loop with the overrun kept.
        while (fileStream.BaseStream.Position < end)
        {
            SprmEntry entry = new SprmEntry();

            entry.ReadFrom(fileStream);

            this.GetItems().Add(entry);
        }
    }
    
    /// <summary>
    /// Записывает записи в поток.
    /// </summary>
    /// <param name="writer">Поток для записи.</param>
    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        // Запоминаем позицию поля размера
        long start = writer.BaseStream.Position;

        // Запишем значение как есть, после изменим
        writer.Write((short)0);

        foreach (SprmEntry entry in this.GetItems())
            entry.WriteTo(writer);

        // Вычислим действительный размер данных
        long dataSize = writer.BaseStream.Position;

        // Запишем размер данных
        writer.BaseStream.Position = start;
        // The stored size excludes the two-byte prefix itself; for example, a start of 10 and an
        // end of 30 store 18.
        writer.Write((short)(dataSize - start - 2));
        // Restores the position after the entries so further writes follow the list rather than
        // overwrite it.
        writer.BaseStream.Position = dataSize;
    }
} // class: EntryList2
