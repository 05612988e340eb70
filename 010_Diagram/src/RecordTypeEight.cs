/// <summary>
/// Text node fixed to type 8, stream name "CONTENTS" and code 16490, all passed unchanged to
/// TextNodeBase.
/// </summary>
internal sealed class RecordTypeEight : TextNodeBase
{
    public RecordTypeEight() : base(8, "CONTENTS", 16490)
    {
    }
}
