/*
 * Renders a page from a list of layout nodes. It also creates boxes, text, images, elements and
 * fields, and the images, elements and fields are built on a yyb box.
 */
using System.Collections.Generic;

internal interface IPageRenderer6
{
    void Render(rxu page, List<ILayoutNode> nodes);

    ILayoutNode CreateNode(rxu page);

    yyb CreateBox(rcn element, iwp style);

    aapl CreateText(rcn element, bql text);

    dme CreateImage(yyb box, xnz image);

    okp CreateElement(yyb box, aamb element);

    asi CreateField(yyb box, pgx field, qdk value);

    asi CreateField(yyb box, pgx field, byy value);
}
