/// <summary>
/// Performable saver that writes either to a Stream or to another target.
/// </summary>
internal interface IDocumentSaver2 : IPerformable { void Save(System.IO.Stream stream); void SaveTo(frc target); }
