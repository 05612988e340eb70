/// <summary>
/// Supplies a start point and an end point, each as an IWorkbookView.
/// </summary>
internal interface IPointSource
{
  IWorkbookView GetStartPoint();

  IWorkbookView GetEndPoint();
}
