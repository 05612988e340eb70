/*
 * Declares an editing session that loads from a stream, saves, applies changes and reports whether
 * changes exist. It also sets a culture and inserts, removes, replaces or updates items.
 */
using System.Globalization;
using System.IO;

internal interface IEditSession
{
    string GetName();
    void Load(Stream stream);
    void Save();
    eld GetState();
    void Apply(ycd change);
    bool HasChanges();
    void SetCulture(CultureInfo culture);
    void Insert(aanw item);
    void Remove(obe item);
    void Replace(qdd item);
    void Replace(xhq item);
    void Update(obe item);
}
