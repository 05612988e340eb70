/*
 * COM-visible contract with getters for styles, properties, numbering and headers, plus eky
 * sections that can be added, enumerated and inserted, one of which is held as the current
 * section.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

[ComVisible(true), Attribute2(IAttributeValue2.BarParenthesized)]
internal interface IDocumentModel2
{
    kzv GetStyles();
    pjx GetProperties();
    hlk GetNumbering();
    jot GetHeaders();
    eky AddSection( eud definition );
    System.Collections.Generic.IEnumerable<eky> GetSections();
    eky GetCurrentSection();
    void SetCurrentSection( eky section );
    void InsertSection( eky section, aamp content );
    /// <summary>
    /// Takes only the aamp content, without the eky argument of the overload above.
    /// </summary>
    void InsertSection( aamp content );
    System.Collections.Generic.IEnumerable<Item> GetFootnotes();
    System.Collections.Generic.IEnumerable<FormatHandler> GetEndnotes();
}
