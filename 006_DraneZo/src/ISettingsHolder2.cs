/// <summary>
/// COM-visible, disposable settings object that gets and sets tab stops, a dash array and spacing
/// values, each as an array.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.i4)]
internal interface ISettingsHolder2: IPathHolder, IFill, System.IDisposable
{
  IColorStroke[] GetTabStops();
  void SetTabStops(IColorStroke[] tabStops);
  float[] GetDashArray();
  void SetDashArray(float[] dashArray);
  float[] GetSpacing();
  void SetSpacing(float[] spacing);
}
