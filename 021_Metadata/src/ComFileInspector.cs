/*
 * COM-visible, late-bound wrapper in which each method passes its arguments straight to a static
 * method of hg and returns the result. IsLocked adds true as a second argument, and GetInfo
 * returns its result as a string.
 */
using System.Runtime.InteropServices;
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000F")]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.AutoDispatch)]
internal sealed class ComFileInspector {
public bool IsSupported(string path) {
return hg.klf(path);
}
public bool IsLocked(string path) {
return hg.kno(path, true);
}
public bool IsKnownFormat(string path) {
return hg.kks(path);
}
public bool Matches(string first, string second) {
return hg.kla(first, second);
}
public void Unregister(string path) {
hg.kkt(path);
}
public string GetInfo() {
return hg.kmf().ToString();
}
}
