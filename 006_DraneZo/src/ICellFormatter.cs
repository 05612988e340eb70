/// <summary>
/// Formats a DataSource into an IWindow, on top of whatever xoy requires.
/// </summary>
internal interface ICellFormatter : xoy
{
    IWindow Format(DataSource source);
}
