internal interface IResultFinder
{
    void Register(IDocumentStyleSheets styleSheets);

    /// <summary>
    /// The two Find overloads differ only by an extra index argument.
    /// </summary>
    aaon Find(zbz key);

    aaon Find(zbz key, int index);
}
