/*
 * Document metadata record with access to its attribute map. Each string, date and time field is
 * read by a parameterless method and written by a same-named overload that takes the new value.
 */
using System;

internal interface IMetadataRecord
{
    IAttributeMap4 GetAttributes();
    string Title();
    void Title(string p0);
    string Author();
    void Author(string p0);
    string Subject();
    void Subject(string p0);
    string Keywords();
    void Keywords(string p0);
    string Comment();
    void Comment(string p0);
    /// <summary>
    /// Identifier has only a getter, so it cannot be set through this interface.
    /// </summary>
    string Identifier();
    DateTime CreatedAt();
    void CreatedAt(DateTime p0);
    TimeSpan Duration();
    void Duration(TimeSpan p0);
    DateTime ModifiedAt();
    void ModifiedAt(DateTime p0);
    TimeSpan Offset();
    void Offset(TimeSpan p0);
    /// <summary>
    /// The modified flag follows the same pattern: read with no argument, set with a bool.
    /// </summary>
    bool IsModified();
    void IsModified(bool p0);
    string Language();
    void Language(string p0);
}
