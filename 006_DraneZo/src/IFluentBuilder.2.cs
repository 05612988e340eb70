/// <summary>
/// Chainable builder: each method declared here returns an IFluentBuilder, so calls can be strung
/// together.
/// </summary>
internal interface IFluentBuilder : IResourceFactory
{
    IFluentBuilder With(ttt p0);
    IFluentBuilder Begin();
    IFluentBuilder Add(ttt p0);
    IFluentBuilder AddWith(ttt p0, IAttributeMap4 p1);
}
