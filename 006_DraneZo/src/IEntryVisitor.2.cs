/// <summary>
/// Adding an entry type means adding an overload here and in every implementer.
/// </summary>
internal interface IEntryVisitor
{
    void Visit(acq entry);

    void Visit(nse entry);

    void Visit(uxk entry);

    void Visit(qwp entry);

    void Visit(aalt entry);

    void Visit(oog entry);

    void Visit(ers entry);

    void Visit(jfz entry);

    void Visit(dho entry);
}
