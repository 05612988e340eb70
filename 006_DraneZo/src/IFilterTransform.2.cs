/// <summary>
/// Takes a Serializers settings object and returns a Serializers result.
/// </summary>
internal interface IFilterTransform
{
    Serializers SerializeSettings(Serializers settings);
}
