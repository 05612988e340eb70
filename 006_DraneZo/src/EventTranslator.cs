/// <summary>
/// Acts as an IHandler2 visitor that builds one new node per visited item and hands it to
/// host.Host. Field, flag and toggle items copy their primary and secondary contexts and their own
/// properties into the new node. Shape and note items contribute no data and produce fresh end
/// nodes.
/// </summary>
internal sealed class EventTranslator : IHandler2
{
    void IHandler2.Visit(ConfigBinding binding, IVisitorHost host)
    {
        host.Host(new TypeAliasSymbol(binding.GetSettings()));
    }

    void IHandler2.Visit(FormFieldState field, IVisitorHost host)
    {
        // Arguments go to FieldDescriptor3 by position: contexts, then label, owner, hidden and
        // read-only, in that order.
        host.Host(new FieldDescriptor3(field.GetPrimaryContext(), field.GetSecondaryContext(), field.GetLabel(), field.GetOwner(), field.GetIsHidden(), field.GetIsReadOnly()));
    }

    void IHandler2.Visit(FlagWithTarget flag, IVisitorHost host)
    {
        host.Host(new MappingStartEvent(flag.GetPrimaryContext(), flag.GetSecondaryContext(), flag.GetIsActive(), flag.GetTarget()));
    }

    void IHandler2.Visit(ShapeVisitorTarget shape, IVisitorHost host)
    {
        // Nothing is read from the shape; every visit hosts a new MappingEndNode.
        host.Host(new MappingEndNode());
    }

    void IHandler2.Visit(ToggleStateHolder toggle, IVisitorHost host)
    {
        host.Host(new SequenceMarker(toggle.GetPrimaryContext(), toggle.GetSecondaryContext(), toggle.GetEnabled(), toggle.GetTarget()));
    }

    void IHandler2.Visit(NoteVisitorTarget note, IVisitorHost host)
    {
        host.Host(new SequenceEndNode());
    }
}
