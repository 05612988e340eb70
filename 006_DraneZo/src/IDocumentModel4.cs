/// <summary>
/// COM-visible document model giving info, outlines, catalog, structure, fields and links, plus
/// annotation lookup, creation, addition and update.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExtensionKind((ElementKind)1)]
internal interface IDocumentModel4
{
    aacy GetInfo();

    euo GetOutlines();

    fgu GetCatalog();

    krz GetStructure();

    aaia GetAnnotation(kpg key);

    System.Collections.Generic.IEnumerable<aaia> GetAnnotations();

    aaia CreateAnnotation();

    void AddAnnotation(aaia annotation);

    /// <summary>
    /// The two Update overloads differ only in whether a target annotation comes with the change.
    /// </summary>
    void Update(aaia annotation, jrg change);

    void Update(jrg change);

    System.Collections.Generic.IEnumerable<aahi> GetFields();

    System.Collections.Generic.IEnumerable<nx> GetLinks();
}
