/// <summary>
/// Имеющий индекс.
/// </summary>
internal interface IIndexedList
{
    /// <summary>
    /// Element count; valid indices run from zero to count minus one.
    /// </summary>
    int GetCount();

    /// <summary>
    /// Индексатор.
    /// </summary>
    /// <param name="index">Номер.</param>
    /// <returns>Значение.</returns>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    GlyphInfo this[int index] { get; set; }

    /// <summary>
    /// Возвращает перечисление значений.
    /// </summary>
    System.Collections.Generic.IEnumerable<GlyphInfo> GetValues();

    /// <summary>
    /// Вставляет значение.
    /// </summary>
    /// <param name="index">Номер.</param>
    void Insert(int index, GlyphInfo value);

    /// <summary>
    /// Inserts every value in the sequence, starting at index.
    /// </summary>
    void InsertRange(int index, System.Collections.Generic.IEnumerable<GlyphInfo> values);
    void RemoveAt(int index);
}
