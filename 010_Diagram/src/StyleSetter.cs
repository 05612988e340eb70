/*
 * Lays out a diagram page from the measurements held by a StyleSource. It sizes the page, then
 * loads masters from an embedded defaults stream, then adds the title, column header pairs, row
 * nodes, links and bars as shapes. Source values are in points and are divided by 72 to give
 * inches. Vertical offsets are measured from the top, so each y is the page height minus an
 * offset, which is why BuildDiagram sizes the page before placing any shape. The enabled flag is
 * the only mutable state, and it changes only the computed page height.
 */
using System;
using System.Collections.Generic;

using Aspose.Diagram;
using Aspose.Diagram.Manipulation;

internal sealed class StyleSetter
{
    /// <summary>
    /// Supplies every measurement and item drawn; the constructor rejects null.
    /// </summary>
    private StyleSource source;

    /// <summary>
    /// When true, the page height also includes qym and qyn.
    /// </summary>
    private bool enabled = true;

    public StyleSetter(StyleSource source)
    {
        if (source == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231383313));
        }

        this.source = source;
    }

    /// <summary>
    /// Master names read from the string table; each must exist in the defaults stream that
    /// BuildDiagram loads from.
    /// </summary>
    private static string forwardLinkMaster = StringTable.GetString2(-231383326);

    private static string forwardAltLinkMaster = StringTable.GetString2(-231383358);

    private static string backwardLinkMaster = StringTable.GetString2(-231383389);

    private static string backwardAltLinkMaster = StringTable.GetString2(-231383422);

    private static string barMaster = StringTable.GetString2(-231383710);

    private static string headerMaster = StringTable.GetString2(-231383691);

    private static string extraMaster = StringTable.GetString2(-231383737);

    private static string nodeMaster = StringTable.GetString2(-231383762);

    private static string parentNodeMaster = StringTable.GetString2(-231383776);

    private static string groupHeaderMaster = StringTable.GetString2(-231383753);

    private static string titleMaster = StringTable.GetString2(-231439739);

    private static string connectorMaster = StringTable.GetString2(-231365756);

    /// <summary>
    /// BuildDiagram adds the masters in this order.
    /// </summary>
    private static string[] masterNames = { forwardLinkMaster, forwardAltLinkMaster, backwardLinkMaster, backwardAltLinkMaster, barMaster, headerMaster, nodeMaster, parentNodeMaster, groupHeaderMaster, titleMaster, extraMaster, connectorMaster };

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// Works on the first page only and returns the same diagram. Page width and height are only
    /// raised, never shrunk, and the same open stream is passed to AddMaster for every name.
    /// </summary>
    public Aspose.Diagram.Diagram BuildDiagram(Aspose.Diagram.Diagram diagram)
    {
        Aspose.Diagram.Page page = diagram.Pages[0];
        page.Name = StringTable.GetString2(-231365562);
        page.NameU = StringTable.GetString2(-231365562);
        double width = GetPageWidth();
        double height = GetPageHeight();
        if (width > page.PageSheet.PageProps.PageWidth.Value)
        {
            page.PageSheet.PageProps.PageWidth.Value = width;
        }

        if (height > page.PageSheet.PageProps.PageHeight.Value)
        {
            page.PageSheet.PageProps.PageHeight.Value = height;
        }

        using (System.IO.Stream stream = EmbeddedResources.OpenDefaultsStream())
        {
            foreach (string masterName in masterNames)
            {
                diagram.AddMaster(stream, masterName);
            }
        }

        // These steps read the page height to place shapes, so they come after the resizing.
        AddTitle(diagram, page);
        AddColumns(diagram, page);
        AddRows(diagram, page);
        AddLinks(diagram, page);
        AddParts(diagram, page);
        return diagram;
    }

    /// <summary>
    /// Uses only the last setting's right edge plus qyk. Example: level 500, size 100 and qyk 40
    /// give 640 / 72 ≈ 8.89. With no settings it returns 400.
    /// </summary>
    private double GetPageWidth()
    {
        if (source.qye().Count == 0)
        {
            return 400d;
        }

        int lastIndex = source.qye().Count - 1;
        DrawingSettings last = this.source.qye()[lastIndex];
        int right = last.GetLevel() + last.GetSize();
        return (right + source.qyk()) / 72d;
    }

    /// <summary>
    /// Example: qyj 700, qym 30 and qyn 20 with enabled true give 750 / 72 ≈ 10.42.
    /// </summary>
    private double GetPageHeight()
    {
        int height = source.qyj();
        if (IsEnabled())
        {
            height += source.qym() + source.qyn();
        }

        return height / 72d;
    }

    /// <summary>
    /// Skipped when qyi is null or empty.
    /// </summary>
    private void AddTitle(Diagram diagram, Page page)
    {
        if (string.IsNullOrEmpty(source.qyi()))
        {
            return;
        }

        // 0.3937 in is 1 cm and 2.3622 in is 6 cm. The box is centred horizontally, with its
        // centre qys points plus half its height below the top.
        double titleHeight = 0.3937007874015748;
        double x = GetPageWidth() / 2d;
        double y = page.PageSheet.PageProps.PageHeight.Value - source.qys() / 72d - titleHeight / 2d;
        long id = diagram.AddShape(x, y, 2.362204724409449, titleHeight, titleMaster, 0);
        Aspose.Diagram.Shape shape = page.Shapes.GetShape(id);
        shape.Text.Value.Add(new Txt(source.qyi()));
    }

    private void AddColumns(Diagram diagram, Page page)
    {
        long id;
        double y;
        Aspose.Diagram.Shape top, bottom;
        double x;
        // Columns move down by qyp points only when a title is drawn.
        double titleOffset = string.IsNullOrEmpty(source.qyi()) ? 0 : source.qyp();
        Aspose.Diagram.Shape connector;
        ShapeKind topKind, bottomKind;
        // Each setting gets a header at the top and a matching one at the bottom, joined by a
        // connector from the top shape's bottom to the bottom shape's top.
        foreach (DrawingSettings setting in source.qye())
        {
            x = setting.GetLevel() / 72d + setting.GetSize() / 72d / 2d;
            y = page.PageSheet.PageProps.PageHeight.Value - (source.qys() + titleOffset + source.qym() / 2) / 72d;
            topKind = setting.GetStyle();
            // The default style uses the group master: its text goes in the first subshape,
            // followed by RefreshData. Other styles put the text on the shape itself.
            if (topKind == default(ShapeKind))
            {
                id = diagram.AddShape(x, y, setting.GetSize() / 72d, source.qym() / 72d, groupHeaderMaster, 0);
                top = page.Shapes.GetShape(id);
                top.Shapes[0].Text.Value.Add(new Txt(setting.GetDescription()));
                top.RefreshData();
            }
            else
            {
                id = diagram.AddShape(x, y, setting.GetSize() / 72d, source.qym() / 72d, headerMaster, 0);
                top = page.Shapes.GetShape(id);
                top.Text.Value.Add(new Txt(setting.GetDescription()));
            }

            // The bottom header's centre sits qyn points plus half of qym above the computed page
            // bottom; qym / 2 is integer division, so 25 gives 12.
            y = page.PageSheet.PageProps.PageHeight.Value - (GetPageHeight() - source.qyn() / 72d - source.qym() / 2 / 72d);
            bottomKind = setting.GetStyle();
            if (bottomKind == default(ShapeKind))
            {
                id = diagram.AddShape(x, y, setting.GetSize() / 72d, source.qym() / 72d, groupHeaderMaster, 0);
                bottom = page.Shapes.GetShape(id);
                bottom.Shapes[0].Text.Value.Add(new Txt(setting.GetDescription()));
                bottom.RefreshData();
            }
            else
            {
                id = diagram.AddShape(x, y, setting.GetSize() / 72d, source.qym() / 72d, headerMaster, 0);
                bottom = page.Shapes.GetShape(id);
                bottom.Text.Value.Add(new Txt(setting.GetDescription()));
            }

            // The connector is added at the origin and then glued between the two headers.
            id = page.AddShape(0d, 0d, connectorMaster);
            connector = page.Shapes.GetShape(id);
            page.ConnectShapesViaConnector(top, ConnectionPointPlace.Bottom, bottom, ConnectionPointPlace.Top, connector);
        }
    }

    private void AddRows(Diagram diagram, Page page)
    {
        // Top-level rows are drawn as plain nodes; AddNode recurses from there.
        for (int i = 0; i < source.qyh().Count; i++)
        {
            AddNode(diagram, page, source.qyh()[i], false);
        }
    }

    /// <summary>
    /// Draws one node, then its children as plain nodes and its parent with the parent master,
    /// recursively. Column and offset act as left and right edges, and ordinal and level as top and
    /// bottom, so x and y are the centre. Example: column 100 and offset 300 give x = 200 / 72 ≈
    /// 2.78 and width 200 / 72. A node with ordinal or level 0 is skipped along with its children
    /// and parent.
    /// </summary>
    private void AddNode(Diagram diagram, Page page, NodeScope node, bool isParent)
    {
        if (node.GetOrdinal() == 0 || node.GetLevel() == 0)
        {
            return;
        }

        int index;
        Aspose.Diagram.Shape shape;
        string master;
        double x = (node.GetColumn() + node.GetOffset()) / 72d / 2d;
        double y = page.PageSheet.PageProps.PageHeight.Value - (node.GetOrdinal() + node.GetLevel()) / 72d / 2d;
        master = nodeMaster;
        if (isParent)
        {
            master = parentNodeMaster;
        }

        long id = diagram.AddShape(x, y, (node.GetOffset() - node.GetColumn()) / 72d, (node.GetLevel() - node.GetOrdinal()) / 72d, master, 0);
        shape = page.Shapes.GetShape(id);
        // Parent shapes show only the text; other nodes show the declaration in the first subshape
        // and the text in the second.
        if (isParent)
        {
            shape.Shapes[0].Text.Value.Add(new Txt(node.GetText()));
        }
        else
        {
            shape.Shapes[0].Text.Value.Add(new Txt((node.GetDeclaration()).ToString()));
            shape.Shapes[1].Text.Value.Add(new Txt(node.GetText()));
        }

        for (index = 0; index < node.GetChildren().Count; index++)
        {
            AddNode(diagram, page, node.GetChildren()[index], false);
        }

        if (node.GetParent() != null)
        {
            AddNode(diagram, page, node.GetParent(), true);
        }
    }

    /// <summary>
    /// Each item becomes a link shape spanning from the centre of one column to another; items
    /// whose ends match no setting are skipped.
    /// </summary>
    private void AddLinks(Diagram diagram, Page page)
    {
        int linkIndex;
        ParseItem item;
        int index;
        for (linkIndex = 0; linkIndex < source.qyf().Count; linkIndex++)
        {
            item = source.qyf()[linkIndex];
            DrawingSettings from = FindSetting(item.zgk());
            DrawingSettings to = FindSetting(item.zgl());
            if (from != null && to != null)
            {
                int fromCenter = from.GetLevel() + from.GetSize() / 2;
                int toCenter = to.GetLevel() + to.GetSize() / 2;
                string text;
                Aspose.Diagram.Shape shape;
                // Example: centres 150 and 450 give x = 600 / 144 ≈ 4.17 in, the midpoint, and
                // width 300 / 72 ≈ 4.17 in.
                double x = (fromCenter + toCenter) / 144d;
                // The 0.4724 in height is 12 mm; the centre sits 6 mm below the zgo offset.
                double y = page.PageSheet.PageProps.PageHeight.Value - (item.zgo() / 72d + 0.2362204724409449);
                double width = System.Math.Abs(toCenter - fromCenter) / 72d;
                string master = GetLinkMaster((item.zgn()).ToString(), fromCenter, toCenter);
                long id = diagram.AddShape(x, y, width, 0.4724409448818898, master, 0);
                shape = page.Shapes.GetShape(id);
                // The texts of all zgm entries are joined into the second subshape.
                if (item.zgm().Count > 0)
                {
                    text = string.Empty;
                    for (index = 0; index < item.zgm().Count; index++)
                    {
                        text += item.zgm()[index].acmp();
                    }

                    shape.Shapes[1].Text.Value.Add(new Txt(text));
                }

                shape.RefreshData();
            }
        }
    }

    /// <summary>
    /// Uses the alternate masters when kind contains the table string. Direction comes from
    /// comparing the centres, and equal centres pick the backward master.
    /// </summary>
    private string GetLinkMaster(string kind, int from, int to)
    {
        string master = null;
        if (kind.IndexOf(StringTable.GetString2(-231383797)) >= 0)
        {
            if (from < to)
            {
                master = forwardAltLinkMaster;
            }
            else
            {
                master = backwardAltLinkMaster;
            }
        }
        else if (from < to)
        {
            master = forwardLinkMaster;
        }
        else
        {
            master = backwardLinkMaster;
        }

        return master;
    }

    /// <summary>
    /// Three passes, where the first match wins: exact name, then the name with spaces turned into
    /// underscores, then the description with spaces turned into underscores compared against both
    /// forms. Returns null when nothing matches.
    /// </summary>
    private DrawingSettings FindSetting(string name)
    {
        foreach (DrawingSettings setting in this.source.qye())
        {
            if (setting.GetName() == name)
            {
                return setting;
            }
        }

        string altName = name.Replace(' ', '_');
        foreach (DrawingSettings setting in this.source.qye())
        {
            if (setting.GetName() == altName)
            {
                return setting;
            }
        }

        foreach (DrawingSettings setting in this.source.qye())
        {
            if (setting.GetDescription().Replace(' ', '_') == name || setting.GetDescription().Replace(' ', '_') == altName)
            {
                return setting;
            }
        }

        return null;
    }

    /// <summary>
    /// Draws a bar for each part that has at least one link. The label picks one of three
    /// horizontal placements, and the bar's centre sits at the part's sequence plus half its height
    /// below the top.
    /// </summary>
    private void AddParts(Diagram diagram, Page page)
    {
        int partIndex;
        SheetPartData part;
        List<DrawingSettings> links;
        int left;
        double width;
        for (partIndex = 0; partIndex < source.qyg().Count; partIndex++)
        {
            part = source.qyg()[partIndex];
            if (part.GetLinks().Count == 0)
            {
                continue;
            }

            links = part.GetLinks();
            if (links.Count <= 0)
            {
                continue;
            }

            left = 0;
            double x = 0d;
            width = 0d;
            int index;
            string text;
            DrawingSettings first, firstAlt;
            double y = page.PageSheet.PageProps.PageHeight.Value - (part.GetSequence() + part.GetHeight() / 2d) / 72d;
            // A label containing the first table string, in any case, gives a 160-point bar
            // starting 20 points right of the first link's centre.
            if (part.GetLabel().IndexOf(StringTable.GetString2(-231383784), StringComparison.OrdinalIgnoreCase) >= 0)
            {
                first = links[0];
                left = first.GetLevel() + first.GetSize() / 2 + 20;
                width = 160d;
                x = (left + width / 2d) / 72d;
            }
            else if (part.GetLabel().IndexOf(StringTable.GetString2(-231383569), StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // A label containing the second string gives a 160-point bar that starts 180
                // points left of the first link's centre, so it ends 20 points before it.
                firstAlt = links[0];
                left = firstAlt.GetLevel() + firstAlt.GetSize() / 2 - 180;
                width = 160d;
                x = (left + width / 2d) / 72d;
            }
            else
            {
                // Otherwise the bar spans from 20 points left of the first link's centre to 20
                // points right of the last one's. Example: centres 100 and 400 give left 80 and
                // width 340.
                left = links[0].GetLevel() + links[0].GetSize() / 2 - 20;
                width = links[links.Count - 1].GetLevel() + links[links.Count - 1].GetSize() / 2 + 20 - left;
                x = (left + width / 2d) / 72d;
            }

            long id = diagram.AddShape(x, y, width / 72d, part.GetHeight() / 72d, barMaster, 0);
            Aspose.Diagram.Shape shape = page.Shapes.GetShape(id);
            // Item texts are joined onto the bar.
            if (part.GetItems().Count > 0)
            {
                text = string.Empty;
                for (index = 0; index < part.GetItems().Count; index++)
                {
                    text += part.GetItems()[index].acmp();
                }

                shape.Text.Value.Add(new Txt(text));
            }
        }
    }
}
