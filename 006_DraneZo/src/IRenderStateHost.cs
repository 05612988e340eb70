/// <summary>
/// Host contract that registers a cmx and lists IRenderState2 states.
/// </summary>
internal interface IRenderStateHost
{
    void Register(cmx p0);
    System.Collections.Generic.List<IRenderState2> GetStates();
}
