/// <summary>
/// Handles a single qwm query.
/// </summary>
internal interface IQueryHandler
{
    void Handle(qwm p0);
}
