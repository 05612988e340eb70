/*
 * Document information dictionary with title, author, subject, keywords, creator, producer,
 * creation and modification dates, and trapped and language entries, plus removal by key.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPropertyMap : IDataDictionary, IPdfElement, IDrawableNode, IEnumerable<KeyValuePair<string, IPdfElement>>, IEnumerable
{
    IPdfNode GetTitle();

    IPdfNode GetAuthor();

    IPdfNode GetSubject();

    IPdfNode GetKeywords();

    IPdfNode GetCreator();

    IPdfNode GetProducer();

    IPdfNode GetCreationDate();

    IPdfNode GetModificationDate();

    IPdfNode GetTrapped();

    IPdfNode GetLanguage();

    void Remove(string key);
}
