/// <summary>
/// Declares a consumer with one Accept method for each of seven element types: note, list, table,
/// handler, inline, section and image.
/// </summary>
internal interface IItemConsumer
{
    void AcceptNxw(NoteElement param0);
    void AcceptXpz(ListElement param0);
    void AcceptPxv(TableElement param0);
    void AcceptJkw(HandlerElement param0);
    void AcceptGcw(InlineElement param0);
    void AcceptWsc(SectionElement param0);
    void AcceptVqc(ImageElement param0);
}
