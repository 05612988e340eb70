/// <summary>
/// Maps a ResultValue to a normalized ResultValue of the same type.
/// </summary>
internal interface IPassThrough
{
    ResultValue Normalize(ResultValue value);
}
