/*
 * Loads a cst font from a stream factory, a path or a stream; each form returns ofj<pvj.pvk, cst>.
 */
using DraneZo.Text;

[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface IFontLoader
{
    ofj<pvj.pvk, cst> LoadFont(cst font, IStreamFactory2 factory);
    ofj<pvj.pvk, cst> LoadFont(cst font, string path);
    ofj<pvj.pvk, cst> LoadFont(cst font, System.IO.Stream stream);
}
