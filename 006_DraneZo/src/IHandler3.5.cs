/// <summary>
/// One Handle overload for each of five item types: wys, ydx, ihz, rov and ggj.
/// </summary>
internal interface IHandler3
{
    void Handle(wys item);
    void Handle(ydx item);
    void Handle(ihz item);
    void Handle(rov item);
    void Handle(ggj item);
}
