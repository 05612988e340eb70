/*
 * COM-visible contract for reading and replacing an annotation's border, color, action and
 * destination. Border and color share the type vje, and action and destination share rln.
 */
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IAnnotationHolder
{
    vje GetBorder();
    void SetBorder(vje border);
    vje GetColor();
    void SetColor(vje color);
    rln GetAction();
    void SetAction(rln action);
    rln GetDestination();
    void SetDestination(rln destination);
}
