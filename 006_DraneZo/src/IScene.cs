/// <summary>
/// Scene with a root and a cancellable render at a given scale.
/// </summary>
[ComVersionAttribute((ComVersion)2)]
internal interface IScene
{
  vtu GetRoot();
  IFill Render(xrm source, IPageViewer viewer, float scale, System.Threading.CancellationToken cancellationToken);
}
