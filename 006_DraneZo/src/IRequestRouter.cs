/// <summary>
/// Maps an irj to a SpeedMode through Route or RouteAsync, both returning SpeedMode directly.
/// </summary>
internal interface IRequestRouter
{
    SpeedMode Route(irj arg0);

    SpeedMode RouteAsync(irj arg0);
}
