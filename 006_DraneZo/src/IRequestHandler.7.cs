/// <summary>
/// Turns a data source into a response message in one call.
/// </summary>
internal interface IRequestHandler
{
    ResponseMessage Handle(IDataSource source);
}
