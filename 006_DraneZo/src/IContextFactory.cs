/// <summary>
/// Factory contract that makes a Context and an iqo, and builds IEventListener instances from
/// either a string or an object.
/// </summary>
internal interface IContextFactory
{
    Context CreateContext(xqm p0, ssv p1);
    iqo CreateHandler(xqm p0, ssv p1);
    IEventListener CreateListener(ytn p0, string p1);
    IEventListener CreateListener(ytn p0, object p1);
}
