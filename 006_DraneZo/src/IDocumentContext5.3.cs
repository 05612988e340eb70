/*
 * Gives access to a document, form, fields, catalog, info and page count.
 */
using System.Collections.Generic;

internal interface IDocumentContext5
{
    mir GetDocument();

    kgm GetForm();

    List<vkq> GetFields();

    lqq GetCatalog();

    knu GetInfo();

    int GetPageCount();
}
