/// <summary>
/// Disposable object that saves with SaveOptions through either Save or SaveAs.
/// </summary>
internal interface ISaveable : System.IDisposable
{
    void Save(DraneZo.SaveOptions options);

    void SaveAs(DraneZo.SaveOptions options);
}
