/// <summary>
/// Creates writers and consoles, and gives per-window counters and history for an IBrowserWindow.
/// </summary>
internal interface IServiceHost : ITextConverter, scu
{
    apz CreateWriter(kmf writer);
    qee GetCounter(IBrowserWindow window);
    amm GetHistory(IBrowserWindow window);
    IConsole CreateConsole(System.IServiceProvider services);
}
