/// <summary>
/// Provides a value cursor over T through GetPrinter.
/// </summary>
interface IPrinterSource<T>
{
    IValueCursor<T> GetPrinter();
}
