/// <summary>
/// Disposable target that saves, or saves as, using a DraneZo SaveOptions object.
/// </summary>
internal interface ISaveTarget2 : System.IDisposable {
    void Save(DraneZo.SaveOptions options);
    void SaveAs(DraneZo.SaveOptions options);
}
