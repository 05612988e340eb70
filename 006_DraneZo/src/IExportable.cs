/// <summary>
/// Contract for any object that can produce an exr export result.
/// </summary>
internal interface IExportable {
  exr Export();
}
