/// <summary>
/// Factory that creates seven kinds of objects through CreateA to CreateG and registers a cog item.
/// </summary>
internal interface IObjectFactory
{
    xrp CreateA();
    ekd CreateB();
    uzr CreateC();
    ydr CreateD();
    yua CreateE();
    ILogSink4 CreateF();
    mwg CreateG();
    void Register(cog item);
}
