/// <summary>
/// Abstract RelationshipItem subtype that adds only a protected parameterless constructor.
/// </summary>
internal abstract class RecordWriterBase : RelationshipItem {

    protected RecordWriterBase() {
    }
}
