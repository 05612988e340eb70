/// <summary>
/// Three Transform overloads take a wwd plus a source given as an IStreamOpener, a string or a
/// Stream, and each returns a plq&lt;ast.asu, wwd&gt;.
/// </summary>
internal interface IFontTransformer
{
    plq<ast.asu, wwd> Transform(wwd p0, IStreamOpener p1);

    plq<ast.asu, wwd> Transform(wwd p0, string p1);

    plq<ast.asu, wwd> Transform(wwd p0, System.IO.Stream p1);
}
