/// <summary>
/// A ValueQueue of Checkpoint items that converts each item through source's method.
/// </summary>
internal sealed class TransformedValueProvider : ValueQueue<Checkpoint>
{
    public object GetValueObject()
    {
        return ReadItem();
    }

    protected override Checkpoint ConvertItem(Checkpoint item)
    {
        return source.__n3844f972378828d8734e4f13(item);
    }
}
