/// <summary>
/// Declares a TimeSpan duration with a getter and a setter, visible to COM.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface IDurationHolder {
    System.TimeSpan GetDuration();

    void SetDuration(System.TimeSpan duration);
}
