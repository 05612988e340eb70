/// <summary>
/// Declares building a ResponseMessage from a jfh value.
/// </summary>
internal interface IQueryFactory
{
    ResponseMessage CreateQuery(jfh p0);
}
