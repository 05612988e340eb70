/// <summary>
/// Base for processors that keep the document container passed at construction, expose it to
/// subclasses, and implement Process.
/// </summary>
internal abstract class PackageHolderBase {
private DocumentContainer package;
public abstract void Process();
internal PackageHolderBase(DocumentContainer container) {
SetPackage(container);
}
protected DocumentContainer GetPackage() {
return package;
}
private void SetPackage(DocumentContainer value) {
package = value;
}
}
