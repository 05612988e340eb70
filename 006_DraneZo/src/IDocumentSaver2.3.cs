/// <summary>
/// Saves or exports with given options, each in a blocking form and a cancellable async form. Since
/// the interface extends IDisposable, instances need disposing once work ends.
/// </summary>
internal interface IDocumentSaver2 : System.IDisposable
{
void Save(DraneZo.SaveOptions options);
void Export(DraneZo.SaveOptions options);
System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
System.Threading.Tasks.Task ExportAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
} // END interface
