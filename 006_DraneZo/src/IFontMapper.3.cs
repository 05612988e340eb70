/*
 * Font replacement contract with a subset flag and a settings collection.
 */
using System.Drawing;
using Point = System.Drawing.Point;

internal interface IFontMapper
{
    void ReplaceFont(DraneZo.Text.Font p0, DraneZo.Text.Font p1);

    bool IsSubset();

    IDocumentCollection GetSettings();
}
