/// <summary>
/// Handles an object with a jbb argument and returns an fjx result.
/// </summary>
internal interface IQueryHandler
{
	fjx Handle(object p0, jbb p1);
}
