/// <summary>
/// Extends INodeFilterBase with a filter that maps a NavigationContext to an IBrowserWindow.
/// </summary>
internal interface INodeFilter2 : INodeFilterBase {
    IBrowserWindow Filter(NavigationContext context);
}
