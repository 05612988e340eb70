/// <summary>
/// Two Create overloads build a zia from an aaqh and a bool; the second also takes a ccb.
/// </summary>
interface IEntityFactory
{
    
    zia Create(aaqh p0, bool p1);
    
    zia Create(aaqh p0, bool p1, ccb p2);
}
