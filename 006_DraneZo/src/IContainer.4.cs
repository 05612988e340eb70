/// <summary>
/// Extends lqf with access to the IPageRenderer tied to the implementer.
/// </summary>
internal interface IContainer : lqf
{
    IPageRenderer GetRenderer();
}
