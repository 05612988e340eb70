/// <summary>
/// Identity test plus scale and translate operations on a SequenceItem, each yielding an optional
/// zwt.
/// </summary>
internal interface IMatrixTransform2
{
    bool IsIdentity();
    zwt? Scale(SequenceItem item, double factor);
    zwt? Translate(SequenceItem item, double offset);
}
