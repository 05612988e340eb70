/// <summary>
/// Runs a job over a dictionary, symbols and canvas, taking a CancellationToken.
/// </summary>
internal interface IExportJob
{
    void Run(fxx dictionary, nit[] printSymbols, IGraphicsContext2 canvas, System.Threading.CancellationToken cancellationToken);
}
