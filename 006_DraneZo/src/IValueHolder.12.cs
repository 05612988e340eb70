/// <summary>
/// Get/set pair for a single BucketEntry value.
/// </summary>
internal interface IValueHolder
{
    void SetValue(BucketEntry value);
    BucketEntry GetValue();
}
