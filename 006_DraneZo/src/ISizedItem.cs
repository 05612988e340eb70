/*
 * Gets and sets an item's size as a float-based SizeF.
 */
using System.Drawing;
internal interface ISizedItem {
    SizeF GetSize();
    void SetSize(SizeF value);
}
