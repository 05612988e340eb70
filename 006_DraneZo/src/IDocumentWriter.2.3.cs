/// <summary>
/// Writer contract covering name, Save to a stream, Close, options, culture, permissions, a dirty
/// flag, and adding, writing and removing entries.
/// </summary>
internal interface IDocumentWriter
{
    string GetName();

    void Save(System.IO.Stream stream);

    void Close();

    yhj GetState();

    void SetOptions(qwh options);

    bool IsDirty();

    void SetCulture(System.Globalization.CultureInfo culture);

    void SetPermissions(lbe permissions);

    void AddEntry(lxi entry);

    void Write(put item);

    void Write(ntv item);

    void RemoveEntry(lxi entry);
}
