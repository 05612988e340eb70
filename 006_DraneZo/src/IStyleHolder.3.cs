/*
 * COM-visible holder of a layer and an anchor, each with a getter and setter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding((DomVersion)3)]
internal interface IStyleHolder
{
    gdu GetLayer();
    void SetLayer(gdu layer);
    zwt GetAnchor();
    void SetAnchor(zwt anchor);
}
