/// <summary>
/// INodeContainer exposing a canvas, a settable parent, bounds, named nodes, scale, rules, layout,
/// setting and root. It also reports locked, enabled, read-only and dirty flags, of which locked
/// and dirty can be set.
/// </summary>
internal interface IPageContext : INodeContainer {
CatalogObject GetCanvas();
IFlowNode GetParent();
void SetParent(IFlowNode p0);
IItemList3 GetBounds();
INamedNodeCollection GetNamedNodes();
double GetScale();
IRuleCollection GetRules();
IDocumentLayout GetLayout();
IDualValueSetting GetSetting();
IFlowNode GetRoot();
bool IsLocked();
void SetLocked(bool p0);
bool IsEnabled();
bool IsReadOnly();
bool IsDirty();
void SetDirty(bool p0);
}
