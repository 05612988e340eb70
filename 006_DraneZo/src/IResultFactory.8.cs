/// <summary>
/// Disposable COM-visible factory turning a pun request into an eys result.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IResultFactory : System.IDisposable {
  eys Create(pun request);
}
