/*
 * Walks a tree of XAML element nodes depth first and lets subclasses act on each recognized
 * element kind before and after its children. VisitNode reads an element's local name and matches
 * it against the CssDefaults.XamlElement names in a fixed if/else chain. It casts the node to the
 * matching typed class and calls the paired pre-visit hook, whose bool result decides whether the
 * children are walked. Child elements recurse back into VisitNode and text children go to the
 * TextNode overload. The same chain is then matched again to call the post-visit hook whose name
 * ends in C.
 */
using System;

/// <summary>
/// Base for visitors over the XAML node tree. It declares no fields of its own and every hook is
/// virtual, so a subclass overrides only the element kinds it needs. A walk begins with a call to
/// VisitNode on an element, and the recursion inside reaches that element's whole subtree. Adding a
/// new element kind takes four matching edits: a branch in the pre-visit chain, a branch in the
/// post-visit chain, and the two virtual methods those branches call.
/// </summary>
internal abstract class AstVisitor : WalkerBase
{
    /// <summary>
    /// Handles one element and, through recursion, everything below it. For a recognized element
    /// the order is: pre-visit hook, then children in document order, then post-visit hook. For
    /// example, a Grid whose only child is a Grid_Children element holding a Border and a text node
    /// yields VisitGrid, VisitGridChildren, VisitBorder, VisitBorderC, VisitNode(TextNode),
    /// VisitGridChildrenC, VisitGridC. The call stack grows by one frame per level of element
    /// nesting.
    /// </summary>
    public virtual void VisitNode(ElementNode2 nodeXaml)
    {
        // GetName receives the node cast to ColorSpaceInput, and the branch choice rests only on
        // the LocalXamlName it returns. No attribute or child of the node is looked at when
        // deciding which hooks run.
        var elem = XamlNames.GetName((ColorSpaceInput)nodeXaml).LocalXamlName;
        // Stays false unless a branch below matches. An element whose name is in neither chain is
        // therefore skipped entirely: no hook runs for it and none of its descendants are visited,
        // even recognized ones. For example, an unknown wrapper element around a Border hides that
        // Border from the walk.
        var go_to_the_children = false;

        // The first matching branch wins, so branch order only matters if two constants compare
        // equal to the same name. Each branch casts the node to the typed class paired with that
        // name. The cast relies on the node object really being of that class, and the same
        // name-to-class pairing is repeated in the post-visit chain below.
        if (CssDefaults.XamlElement.Border.Equals(elem))
        {
            // The value returned here only controls the child walk. It does not stop the matching
            // post-visit hook from running later in this method.
            go_to_the_children = VisitBorder((XamlBorder)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Canvas.Equals(elem))
        {
            go_to_the_children = VisitCanvas((XamlCanvas)nodeXaml);
        }
        else if (CssDefaults.XamlElement.DataTemplate.Equals(elem))
        {
            go_to_the_children = VisitDataTemplate((XamlDataTemplate)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ContentControl.Equals(elem))
        {
            go_to_the_children = VisitContentControl((XamlContentControl)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Grid.Equals(elem))
        {
            go_to_the_children = VisitGrid((XamlGrid)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Image.Equals(elem))
        {
            go_to_the_children = VisitImage((XamlImage)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Line.Equals(elem))
        {
            go_to_the_children = VisitLine((XamlLine)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListBoxItem.Equals(elem))
        {
            go_to_the_children = VisitListBoxItem((XamlListBoxItem)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListView.Equals(elem))
        {
            go_to_the_children = VisitListView((XamlListView)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Page.Equals(elem))
        {
            go_to_the_children = VisitPage((XamlPage)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Panel.Equals(elem))
        {
            go_to_the_children = VisitPanel((XamlPanel)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Paragraph.Equals(elem))
        {
            go_to_the_children = VisitParagraph((XamlParagraph)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Path.Equals(elem))
        {
            go_to_the_children = VisitPath((XamlPath)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Popup.Equals(elem))
        {
            go_to_the_children = VisitPopup((XamlPopup)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Run.Equals(elem))
        {
            go_to_the_children = VisitRun((XamlRun)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ScrollViewer.Equals(elem))
        {
            go_to_the_children = VisitScrollViewer((XamlScrollViewer)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ViewBox.Equals(elem))
        {
            go_to_the_children = VisitViewBox((XamlViewBox)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ColumnDefinition.Equals(elem))
        {
            go_to_the_children = VisitColumnDefinition((XamlColumnDefinition)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Rectangle.Equals(elem))
        {
            go_to_the_children = VisitRectangle((XamlRectangle)nodeXaml);
        }
        else if (CssDefaults.XamlElement.RowDefinition.Equals(elem))
        {
            go_to_the_children = VisitRowDefinition((XamlRowDefinition)nodeXaml);
        }
        else if (CssDefaults.XamlElement.TextBlock.Equals(elem))
        {
            go_to_the_children = VisitTextBlock((XamlTextBlock)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Control.Equals(elem))
        {
            go_to_the_children = VisitControl((XamlControl)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Nested.Equals(elem))
        {
            go_to_the_children = VisitNested((XamlNested)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Canvas_Children.Equals(elem))
        {
            go_to_the_children = VisitCanvasChildren((XamlCanvasChildren)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Canvas_Resources.Equals(elem))
        {
            go_to_the_children = VisitCanvasResources((XamlCanvasResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ControlTemplate.Equals(elem))
        {
            go_to_the_children = VisitControlTemplate((XamlControlTemplate)nodeXaml);
        }
        else if (CssDefaults.XamlElement.DataTemplate_Resources.Equals(elem))
        {
            go_to_the_children = VisitDataTemplateResources((XamlDataTemplateResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Grid_ColumnDefinitions.Equals(elem))
        {
            go_to_the_children = VisitGriColumnDefinitions((XamlGriColumnDefinitions)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Grid_Children.Equals(elem))
        {
            go_to_the_children = VisitGridChildren((XamlGridChildren)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Grid_RowDefinitions.Equals(elem))
        {
            go_to_the_children = VisitGridRowDefinitions((XamlGridRowDefinitions)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Grid_Resources.Equals(elem))
        {
            go_to_the_children = VisitGridResources((XamlGridResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListBoxItem_Resources.Equals(elem))
        {
            go_to_the_children = VisitListBoxItemResources((XamlListBoxItemResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListView_Resources.Equals(elem))
        {
            go_to_the_children = VisitListViewResources((XamlListViewResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListView_View.Equals(elem))
        {
            go_to_the_children = VisitListViewView((XamlListViewView)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Panel_Resources.Equals(elem))
        {
            go_to_the_children = VisitPanelResources((XamlPanelResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Paragraph_Inline.Equals(elem))
        {
            go_to_the_children = VisitParagraphInline((XamlParagraphInline)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Popup_Child.Equals(elem))
        {
            go_to_the_children = VisitPopupChild((XamlPopupChild)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Rectangle_Resources.Equals(elem))
        {
            go_to_the_children = VisitRectangleResources((XamlRectangleResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ScrollViewer_Content.Equals(elem))
        {
            go_to_the_children = VisitScrollViewerContent((XamlScrollViewerContent)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ViewBox_Child.Equals(elem))
        {
            go_to_the_children = VisitViewBoxChild((XamlViewBoxChild)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListBox_Items.Equals(elem))
        {
            go_to_the_children = VisitListBoxItems((XamlListBoxItems)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Border_Child.Equals(elem))
        {
            go_to_the_children = VisitBorderChild((XamlBorderChild)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Border_Resources.Equals(elem))
        {
            go_to_the_children = VisitBorderResources((XamlBorderResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ContentControl_Content.Equals(elem))
        {
            go_to_the_children = VisitContentControlContent((XamlContentControlContent)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ContentControl_Resources.Equals(elem))
        {
            go_to_the_children = VisitContentControlResources((XamlContentControlResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Control_Resources.Equals(elem))
        {
            go_to_the_children = VisitControlResources((XamlControlResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Image_Source.Equals(elem))
        {
            go_to_the_children = VisitImageSource((XamlImageSource)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Line_Resources.Equals(elem))
        {
            go_to_the_children = VisitLineResources((XamlLineResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Page_Content.Equals(elem))
        {
            go_to_the_children = VisitPageContent((XamlPageContent)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Page_Resources.Equals(elem))
        {
            go_to_the_children = VisitPageResources((XamlPageResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Path_Data.Equals(elem))
        {
            go_to_the_children = VisitPathData((XamlPathData)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Path_Resources.Equals(elem))
        {
            go_to_the_children = VisitPathResources((XamlPathResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Run_Resources.Equals(elem))
        {
            go_to_the_children = VisitRunResources((XamlRunResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.TextBlock_Inlines.Equals(elem))
        {
            go_to_the_children = VisitTextBlockInlines((XamlTextBlockInlines)nodeXaml);
        }
        else if (CssDefaults.XamlElement.TextBlock_Resources.Equals(elem))
        {
            go_to_the_children = VisitTextBlockResources((XamlTextBlockResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.StackPanel.Equals(elem))
        {
            // StackPanel and its property names come after the TextBlock names in the chain. Since
            // each name is compared for equality, the position of a branch does not change which
            // hook a given name reaches.
            go_to_the_children = VisitStackPanel((XamlStackPanel)nodeXaml);
        }
        else if (CssDefaults.XamlElement.StackPanel_Children.Equals(elem))
        {
            go_to_the_children = VisitStackPanelChildren((XamlStackPanelChildren)nodeXaml);
        }
        else if (CssDefaults.XamlElement.StackPanel_Resources.Equals(elem))
        {
            go_to_the_children = VisitStackPanelResources((XamlStackPanelResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Ellipse.Equals(elem))
        {
            go_to_the_children = VisitEllipse((XamlEllipse)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Ellipse_Resources.Equals(elem))
        {
            go_to_the_children = VisitEllipseResources((XamlEllipseResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Span.Equals(elem))
        {
            go_to_the_children = VisitSpan((XamlSpan)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Span_Inlines.Equals(elem))
        {
            go_to_the_children = VisitSpanInlines((XamlSpanInlines)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Hyperlink.Equals(elem))
        {
            go_to_the_children = VisitHyperlink((XamlHyperlink)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Hyperlink_Inlines.Equals(elem))
        {
            go_to_the_children = VisitHyperlinkInlines((XamlHyperlinkInlines)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListBox.Equals(elem))
        {
            go_to_the_children = VisitListBox((XamlListBox)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Polygon.Equals(elem))
        {
            go_to_the_children = VisitPolygon((XamlPolygon)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Polyline.Equals(elem))
        {
            go_to_the_children = VisitPolyline((XamlPolyline)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Glyphs.Equals(elem))
        {
            go_to_the_children = VisitGlyphs((XamlGlyphs)nodeXaml);
        }
        else if (CssDefaults.XamlElement.TextBox.Equals(elem))
        {
            go_to_the_children = VisitTextBox((XamlTextBox)nodeXaml);
        }
        else if (CssDefaults.XamlElement.LineBreak.Equals(elem))
        {
            go_to_the_children = VisitLineBreak((XamlLineBreak)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Label.Equals(elem))
        {
            // Label is the last name tested. A name that gets past this branch leaves
            // go_to_the_children false, and the second chain will not match it either.
            go_to_the_children = VisitLabel((XamlLabel)nodeXaml);
        }

        // Children are walked only when a branch matched and its pre-visit hook returned true. A
        // hook that returns false prunes the whole subtree below this element, but not the
        // element's own post-visit hook.
        if (go_to_the_children)
        {
            // The loop follows NextSibling one node at a time, so children are seen in document
            // order. NextSibling is read from the current child only after that child's visit
            // returns. Any change a hook makes to the tree around that child therefore affects
            // where the loop goes next.
            for (var child = nodeXaml.FirstChild; child is not null; child = child.NextSibling)
            {
                // Only element and text node types are acted on. Comment, processing-instruction,
                // whitespace and CDATA node types match neither test and are passed over.
                if (child.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // An element-typed child that is not an ElementNode2 fails the pattern test.
                    // It is skipped together with its subtree, with no cast attempted.
                    if (child is ElementNode2 childXaml)
                    {
                        VisitNode(childXaml);
                    }
                }
                else if (child.NodeType == System.Xml.XmlNodeType.Text)
                {
                    // Because the argument's static type is TextNode, overload resolution picks
                    // the TextNode overload of VisitNode, not the element overload that contains
                    // this loop.
                    VisitNode((TextNode)child);
                }
            }
        }

        // Second pass over the same names, this time to pick the post-visit hook. It runs whether
        // or not the pre-visit hook allowed the child walk. A subclass that opens something in a
        // pre-visit hook and closes it in the matching C hook therefore stays balanced even when
        // it returns false. This chain's order mirrors the first one.
        if (CssDefaults.XamlElement.Border.Equals(elem))
        {
            VisitBorderC((XamlBorder)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Canvas.Equals(elem))
        {
            VisitCanvasC((XamlCanvas)nodeXaml);
        }
        else if (CssDefaults.XamlElement.DataTemplate.Equals(elem))
        {
            VisitDataTemplateC((XamlDataTemplate)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ContentControl.Equals(elem))
        {
            VisitContentControlC((XamlContentControl)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Grid.Equals(elem))
        {
            VisitGridC((XamlGrid)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Image.Equals(elem))
        {
            VisitImageC((XamlImage)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Line.Equals(elem))
        {
            VisitLineC((XamlLine)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListBoxItem.Equals(elem))
        {
            VisitListBoxItemC((XamlListBoxItem)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListView.Equals(elem))
        {
            VisitListViewC((XamlListView)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Page.Equals(elem))
        {
            VisitPageC((XamlPage)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Panel.Equals(elem))
        {
            VisitPanelC((XamlPanel)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Paragraph.Equals(elem))
        {
            VisitParagraphC((XamlParagraph)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Path.Equals(elem))
        {
            VisitPathC((XamlPath)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Popup.Equals(elem))
        {
            VisitPopupC((XamlPopup)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Run.Equals(elem))
        {
            VisitRunC((XamlRun)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ScrollViewer.Equals(elem))
        {
            VisitScrollViewerC((XamlScrollViewer)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ViewBox.Equals(elem))
        {
            VisitViewBoxC((XamlViewBox)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ColumnDefinition.Equals(elem))
        {
            VisitColumnDefinitionC((XamlColumnDefinition)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Rectangle.Equals(elem))
        {
            VisitRectangleC((XamlRectangle)nodeXaml);
        }
        else if (CssDefaults.XamlElement.RowDefinition.Equals(elem))
        {
            VisitRowDefinitionC((XamlRowDefinition)nodeXaml);
        }
        else if (CssDefaults.XamlElement.TextBlock.Equals(elem))
        {
            VisitTextBlockC((XamlTextBlock)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Control.Equals(elem))
        {
            VisitControlC((XamlControl)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Nested.Equals(elem))
        {
            VisitNestedC((XamlNested)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Canvas_Children.Equals(elem))
        {
            VisitCanvasChildrenC((XamlCanvasChildren)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Canvas_Resources.Equals(elem))
        {
            VisitCanvasResourcesC((XamlCanvasResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ControlTemplate.Equals(elem))
        {
            VisitControlTemplateC((XamlControlTemplate)nodeXaml);
        }
        else if (CssDefaults.XamlElement.DataTemplate_Resources.Equals(elem))
        {
            VisitDataTemplateResourcesC((XamlDataTemplateResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Grid_ColumnDefinitions.Equals(elem))
        {
            VisitGriColumnDefinitionsC((XamlGriColumnDefinitions)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Grid_Children.Equals(elem))
        {
            VisitGridChildrenC((XamlGridChildren)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Grid_RowDefinitions.Equals(elem))
        {
            VisitGridRowDefinitionsC((XamlGridRowDefinitions)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Grid_Resources.Equals(elem))
        {
            VisitGridResourcesC((XamlGridResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListBoxItem_Resources.Equals(elem))
        {
            VisitListBoxItemResourcesC((XamlListBoxItemResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListView_Resources.Equals(elem))
        {
            VisitListViewResourcesC((XamlListViewResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListView_View.Equals(elem))
        {
            VisitListViewViewC((XamlListViewView)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Panel_Resources.Equals(elem))
        {
            VisitPanelResourcesC((XamlPanelResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Paragraph_Inline.Equals(elem))
        {
            VisitParagraphInlineC((XamlParagraphInline)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Popup_Child.Equals(elem))
        {
            VisitPopupChildC((XamlPopupChild)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Rectangle_Resources.Equals(elem))
        {
            VisitRectangleResourcesC((XamlRectangleResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ScrollViewer_Content.Equals(elem))
        {
            VisitScrollViewerContentC((XamlScrollViewerContent)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ViewBox_Child.Equals(elem))
        {
            VisitViewBoxChildC((XamlViewBoxChild)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListBox_Items.Equals(elem))
        {
            VisitListBoxItemsC((XamlListBoxItems)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Border_Child.Equals(elem))
        {
            VisitBorderChildC((XamlBorderChild)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Border_Resources.Equals(elem))
        {
            VisitBorderResourcesC((XamlBorderResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ContentControl_Content.Equals(elem))
        {
            VisitContentControlContentC((XamlContentControlContent)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ContentControl_Resources.Equals(elem))
        {
            VisitContentControlResourcesC((XamlContentControlResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Control_Resources.Equals(elem))
        {
            VisitControlResourcesC((XamlControlResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Image_Source.Equals(elem))
        {
            VisitImageSourceC((XamlImageSource)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Line_Resources.Equals(elem))
        {
            VisitLineResourcesC((XamlLineResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Page_Content.Equals(elem))
        {
            VisitPageContentC((XamlPageContent)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Page_Resources.Equals(elem))
        {
            VisitPageResourcesC((XamlPageResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Path_Data.Equals(elem))
        {
            VisitPathDataC((XamlPathData)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Path_Resources.Equals(elem))
        {
            VisitPathResourcesC((XamlPathResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Run_Resources.Equals(elem))
        {
            VisitRunResourcesC((XamlRunResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.TextBlock_Inlines.Equals(elem))
        {
            VisitTextBlockInlinesC((XamlTextBlockInlines)nodeXaml);
        }
        else if (CssDefaults.XamlElement.TextBlock_Resources.Equals(elem))
        {
            VisitTextBlockResourcesC((XamlTextBlockResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.StackPanel.Equals(elem))
        {
            VisitStackPanelC((XamlStackPanel)nodeXaml);
        }
        else if (CssDefaults.XamlElement.StackPanel_Children.Equals(elem))
        {
            VisitStackPanelChildrenC((XamlStackPanelChildren)nodeXaml);
        }
        else if (CssDefaults.XamlElement.StackPanel_Resources.Equals(elem))
        {
            VisitStackPanelResourcesC((XamlStackPanelResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Ellipse.Equals(elem))
        {
            VisitEllipseC((XamlEllipse)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Ellipse_Resources.Equals(elem))
        {
            VisitEllipseResourcesC((XamlEllipseResources)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Span.Equals(elem))
        {
            VisitSpanC((XamlSpan)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Span_Inlines.Equals(elem))
        {
            VisitSpanInlinesC((XamlSpanInlines)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Hyperlink.Equals(elem))
        {
            VisitHyperlinkC((XamlHyperlink)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Hyperlink_Inlines.Equals(elem))
        {
            VisitHyperlinkInlinesC((XamlHyperlinkInlines)nodeXaml);
        }
        else if (CssDefaults.XamlElement.ListBox.Equals(elem))
        {
            VisitListBoxC((XamlListBox)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Polygon.Equals(elem))
        {
            VisitPolygonC((XamlPolygon)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Polyline.Equals(elem))
        {
            VisitPolylineC((XamlPolyline)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Glyphs.Equals(elem))
        {
            VisitGlyphsC((XamlGlyphs)nodeXaml);
        }
        else if (CssDefaults.XamlElement.TextBox.Equals(elem))
        {
            VisitTextBoxC((XamlTextBox)nodeXaml);
        }
        else if (CssDefaults.XamlElement.LineBreak.Equals(elem))
        {
            VisitLineBreakC((XamlLineBreak)nodeXaml);
        }
        else if (CssDefaults.XamlElement.Label.Equals(elem))
        {
            VisitLabelC((XamlLabel)nodeXaml);
        }
    }

    /// <summary>
    /// Receives each text child of every element whose children are walked. The default does
    /// nothing, so text is dropped unless a subclass overrides this. Within this class it is called
    /// only from the child loop, so text under a pruned or unrecognized element never arrives here.
    /// </summary>
    public virtual void VisitNode(TextNode textXaml)
    {
    }

    /// <summary>
    /// Every pre-visit hook follows one contract: it is called before the element's children, and
    /// returns true to walk them or false to prune them. Every default in this class returns true,
    /// so a visitor that overrides nothing reaches every recognized element reachable through
    /// recognized parents.
    /// </summary>
    protected virtual bool VisitBorder(XamlBorder nodeXaml)
    {
        return true;
    }

    /// <summary>
    /// Every post-visit hook ending in C follows one contract: it is called after the element's
    /// children have been walked, or right after the pre-visit hook when that hook returned false.
    /// The defaults do nothing.
    /// </summary>
    protected virtual void VisitBorderC(XamlBorder nodeXaml)
    {
    }

    /// <summary>
    /// Returning false here also keeps any Canvas_Children or Canvas_Resources node nested under
    /// this Canvas from being dispatched, since pruning covers all descendants.
    /// </summary>
    protected virtual bool VisitCanvas(XamlCanvas nodeXaml)
    {
        return true;
    }

    protected virtual void VisitCanvasC(XamlCanvas nodeXaml)
    {
    }

    /// <summary>
    /// Overriding this with false skips everything inside the template, including any
    /// DataTemplate_Resources node under it, while VisitDataTemplateC still runs.
    /// </summary>
    protected virtual bool VisitDataTemplate(XamlDataTemplate nodeXaml)
    {
        return true;
    }

    protected virtual void VisitDataTemplateC(XamlDataTemplate nodeXaml)
    {
    }

    /// <summary>
    /// Any ContentControl_Content or ContentControl_Resources node below this element reaches its
    /// own hook only while this returns true.
    /// </summary>
    protected virtual bool VisitContentControl(XamlContentControl nodeXaml)
    {
        return true;
    }

    protected virtual void VisitContentControlC(XamlContentControl nodeXaml)
    {
    }

    /// <summary>
    /// Returning false here hides any Grid_ColumnDefinitions, Grid_RowDefinitions, Grid_Children
    /// and Grid_Resources nodes that sit below this Grid. The column and row definition elements
    /// inside them would then never be dispatched either.
    /// </summary>
    protected virtual bool VisitGrid(XamlGrid nodeXaml)
    {
        return true;
    }

    protected virtual void VisitGridC(XamlGrid nodeXaml)
    {
    }

    /// <summary>
    /// An Image_Source node nested under the image is dispatched only while this returns true;
    /// VisitImageC runs afterwards in both cases.
    /// </summary>
    protected virtual bool VisitImage(XamlImage nodeXaml)
    {
        return true;
    }

    protected virtual void VisitImageC(XamlImage nodeXaml)
    {
    }

    /// <summary>
    /// Line shares the default contract; a nested Line_Resources node is reached only through the
    /// child walk this return value allows.
    /// </summary>
    protected virtual bool VisitLine(XamlLine nodeXaml)
    {
        return true;
    }

    protected virtual void VisitLineC(XamlLine nodeXaml)
    {
    }

    /// <summary>
    /// A ListBoxItem may itself contain a ListBoxItem_Resources node; that node's hooks fire
    /// between VisitListBoxItem and VisitListBoxItemC.
    /// </summary>
    protected virtual bool VisitListBoxItem(XamlListBoxItem nodeXaml)
    {
        return true;
    }

    protected virtual void VisitListBoxItemC(XamlListBoxItem nodeXaml)
    {
    }

    /// <summary>
    /// Any ListView_Resources and ListView_View nodes under this element are visited in the order
    /// they appear as children, not in the order their branches are listed in the chains.
    /// </summary>
    protected virtual bool VisitListView(XamlListView nodeXaml)
    {
        return true;
    }

    protected virtual void VisitListViewC(XamlListView nodeXaml)
    {
    }

    /// <summary>
    /// Overriding with false prunes everything under the Page element, including any Page_Content
    /// and Page_Resources nodes, yet VisitPageC still runs afterwards.
    /// </summary>
    protected virtual bool VisitPage(XamlPage nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPageC(XamlPage nodeXaml)
    {
    }

    /// <summary>
    /// Panel and StackPanel are separate names with separate hooks; overriding this one has no
    /// effect on StackPanel elements.
    /// </summary>
    protected virtual bool VisitPanel(XamlPanel nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPanelC(XamlPanel nodeXaml)
    {
    }

    /// <summary>
    /// Inline content under a Paragraph, such as a Paragraph_Inline node holding Run elements,
    /// reaches its hooks only while this returns true.
    /// </summary>
    protected virtual bool VisitParagraph(XamlParagraph nodeXaml)
    {
        return true;
    }

    protected virtual void VisitParagraphC(XamlParagraph nodeXaml)
    {
    }

    /// <summary>
    /// A Path_Data node below this element gets its own VisitPathData call during the child walk;
    /// returning false here means it is never seen.
    /// </summary>
    protected virtual bool VisitPath(XamlPath nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPathC(XamlPath nodeXaml)
    {
    }

    /// <summary>
    /// Any Popup_Child node below this element is walked only while this returns true.
    /// </summary>
    protected virtual bool VisitPopup(XamlPopup nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPopupC(XamlPopup nodeXaml)
    {
    }

    /// <summary>
    /// Text held directly in a Run reaches VisitNode(TextNode) only while this returns true, since
    /// text children go through the same child loop as element children.
    /// </summary>
    protected virtual bool VisitRun(XamlRun nodeXaml)
    {
        return true;
    }

    protected virtual void VisitRunC(XamlRun nodeXaml)
    {
    }

    /// <summary>
    /// The ScrollViewer_Content node, when present as a child, is dispatched between this hook and
    /// VisitScrollViewerC.
    /// </summary>
    protected virtual bool VisitScrollViewer(XamlScrollViewer nodeXaml)
    {
        return true;
    }

    protected virtual void VisitScrollViewerC(XamlScrollViewer nodeXaml)
    {
    }

    /// <summary>
    /// ViewBox and ViewBox_Child have separate hooks; pruning here also suppresses the child node's
    /// hooks.
    /// </summary>
    protected virtual bool VisitViewBox(XamlViewBox nodeXaml)
    {
        return true;
    }

    protected virtual void VisitViewBoxC(XamlViewBox nodeXaml)
    {
    }

    /// <summary>
    /// Column definitions usually have no child elements. In that case returning true only costs an
    /// empty pass of the child loop before VisitColumnDefinitionC.
    /// </summary>
    protected virtual bool VisitColumnDefinition(XamlColumnDefinition nodeXaml)
    {
        return true;
    }

    protected virtual void VisitColumnDefinitionC(XamlColumnDefinition nodeXaml)
    {
    }

    protected virtual bool VisitRectangle(XamlRectangle nodeXaml)
    {
        return true;
    }

    protected virtual void VisitRectangleC(XamlRectangle nodeXaml)
    {
    }

    protected virtual bool VisitRowDefinition(XamlRowDefinition nodeXaml)
    {
        return true;
    }

    protected virtual void VisitRowDefinitionC(XamlRowDefinition nodeXaml)
    {
    }

    /// <summary>
    /// Any TextBlock_Inlines or TextBlock_Resources node below this element, and every text node
    /// under those, is reached only while this returns true.
    /// </summary>
    protected virtual bool VisitTextBlock(XamlTextBlock nodeXaml)
    {
        return true;
    }

    protected virtual void VisitTextBlockC(XamlTextBlock nodeXaml)
    {
    }

    protected virtual bool VisitControl(XamlControl nodeXaml)
    {
        return true;
    }

    protected virtual void VisitControlC(XamlControl nodeXaml)
    {
    }

    /// <summary>
    /// Nested is dispatched like any other recognized name, so its children are walked by default.
    /// </summary>
    protected virtual bool VisitNested(XamlNested nodeXaml)
    {
        return true;
    }

    protected virtual void VisitNestedC(XamlNested nodeXaml)
    {
    }

    protected virtual bool VisitCanvasChildren(XamlCanvasChildren nodeXaml)
    {
        return true;
    }

    protected virtual void VisitCanvasChildrenC(XamlCanvasChildren nodeXaml)
    {
    }

    protected virtual bool VisitCanvasResources(XamlCanvasResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitCanvasResourcesC(XamlCanvasResources nodeXaml)
    {
    }

    /// <summary>
    /// Returning false skips the whole template body; VisitControlTemplateC still follows
    /// immediately.
    /// </summary>
    protected virtual bool VisitControlTemplate(XamlControlTemplate nodeXaml)
    {
        return true;
    }

    protected virtual void VisitControlTemplateC(XamlControlTemplate nodeXaml)
    {
    }

    protected virtual bool VisitDataTemplateResources(XamlDataTemplateResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitDataTemplateResourcesC(XamlDataTemplateResources nodeXml)
    {
    }

    /// <summary>
    /// This is the hook dispatched for the Grid_ColumnDefinitions name. A subclass has to override
    /// it under this exact spelling to be reached.
    /// </summary>
    protected virtual bool VisitGriColumnDefinitions(XamlGriColumnDefinitions nodeXaml)
    {
        return true;
    }

    protected virtual void VisitGriColumnDefinitionsC(XamlGriColumnDefinitions nodeXaml)
    {
    }

    protected virtual bool VisitGridChildren(XamlGridChildren nodeXaml)
    {
        return true;
    }

    protected virtual void VisitGridChildrenC(XamlGridChildren nodeXaml)
    {
    }

    protected virtual bool VisitGridRowDefinitions(XamlGridRowDefinitions nodeXaml)
    {
        return true;
    }

    protected virtual void VisitGridRowDefinitionsC(XamlGridRowDefinitions nodeXaml)
    {
    }

    protected virtual bool VisitGridResources(XamlGridResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitGridResourcesC(XamlGridResources nodeXaml)
    {
    }

    protected virtual bool VisitListBoxItemResources(XamlListBoxItemResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitListBoxItemResourcesC(XamlListBoxItemResources nodeXaml)
    {
    }

    protected virtual bool VisitListViewResources(XamlListViewResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitListViewResourcesC(XamlListViewResources nodeXaml)
    {
    }

    protected virtual bool VisitListViewView(XamlListViewView nodeXaml)
    {
        return true;
    }

    protected virtual void VisitListViewViewC(XamlListViewView nodeXaml)
    {
    }

    protected virtual bool VisitPanelResources(XamlPanelResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPanelResourcesC(XamlPanelResources nodeXaml)
    {
    }

    protected virtual bool VisitParagraphInline(XamlParagraphInline nodeXaml)
    {
        return true;
    }

    protected virtual void VisitParagraphInlineC(XamlParagraphInline nodeXaml)
    {
    }

    protected virtual bool VisitPopupChild(XamlPopupChild nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPopupChildC(XamlPopupChild nodeXaml)
    {
    }

    protected virtual bool VisitRectangleResources(XamlRectangleResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitRectangleResourcesC(XamlRectangleResources nodeXaml)
    {
    }

    /// <summary>
    /// The content node's own children are walked in turn, so whatever element sits inside it is
    /// dispatched through VisitNode with its own pair of hooks.
    /// </summary>
    protected virtual bool VisitScrollViewerContent(XamlScrollViewerContent nodeXaml)
    {
        return true;
    }

    protected virtual void VisitScrollViewerContentC(XamlScrollViewerContent nodeXaml)
    {
    }

    protected virtual bool VisitViewBoxChild(XamlViewBoxChild nodeXaml)
    {
        return true;
    }

    protected virtual void VisitViewBoxChildC(XamlViewBoxChild nodeXaml)
    {
    }

    /// <summary>
    /// Items inside a ListBox_Items node are each passed back through VisitNode, so a ListBoxItem
    /// among them gets VisitListBoxItem and VisitListBoxItemC.
    /// </summary>
    protected virtual bool VisitListBoxItems(XamlListBoxItems nodeXaml)
    {
        return true;
    }

    protected virtual void VisitListBoxItemsC(XamlListBoxItems nodeXml)
    {
    }

    protected virtual bool VisitBorderChild(XamlBorderChild nodeXaml)
    {
        return true;
    }

    protected virtual void VisitBorderChildC(XamlBorderChild nodeXaml)
    {
    }

    protected virtual bool VisitBorderResources(XamlBorderResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitBorderResourcesC(XamlBorderResources nodeXaml)
    {
    }

    protected virtual bool VisitContentControlContent(XamlContentControlContent nodeXaml)
    {
        return true;
    }

    protected virtual void VisitContentControlContentC(XamlContentControlContent nodeXaml)
    {
    }

    protected virtual bool VisitContentControlResources(XamlContentControlResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitContentControlResourcesC(XamlContentControlResources nodeXaml)
    {
    }

    protected virtual bool VisitControlResources(XamlControlResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitControlResourcesC(XamlControlResources nodeXaml)
    {
    }

    /// <summary>
    /// The image source node is reached only if both the enclosing Image's pre-visit hook and any
    /// ancestors' hooks returned true.
    /// </summary>
    protected virtual bool VisitImageSource(XamlImageSource nodeXaml)
    {
        return true;
    }

    protected virtual void VisitImageSourceC(XamlImageSource nodeXaml)
    {
    }

    protected virtual bool VisitLineResources(XamlLineResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitLineResourcesC(XamlLineResources nodeXaml)
    {
    }

    protected virtual bool VisitPageContent(XamlPageContent nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPageContentC(XamlPageContent nodeXaml)
    {
    }

    protected virtual bool VisitPageResources(XamlPageResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPageResourcesC(XamlPageResources nodeXaml)
    {
    }

    /// <summary>
    /// Path data children, if any are elements or text, are walked as usual; text under this node
    /// arrives at VisitNode(TextNode).
    /// </summary>
    protected virtual bool VisitPathData(XamlPathData nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPathDataC(XamlPathData nodeXaml)
    {
    }

    protected virtual bool VisitPathResources(XamlPathResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPathResourcesC(XamlPathResources nodeXaml)
    {
    }

    protected virtual bool VisitRunResources(XamlRunResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitRunResourcesC(XamlRunResources nodeXaml)
    {
    }

    /// <summary>
    /// Runs, spans, hyperlinks and line breaks under this node each pass back through VisitNode in
    /// document order.
    /// </summary>
    protected virtual bool VisitTextBlockInlines(XamlTextBlockInlines nodeXaml)
    {
        return true;
    }

    protected virtual void VisitTextBlockInlinesC(XamlTextBlockInlines nodeXaml)
    {
    }

    protected virtual bool VisitTextBlockResources(XamlTextBlockResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitTextBlockResourcesC(XamlTextBlockResources nodeXaml)
    {
    }

    /// <summary>
    /// Any StackPanel_Children or StackPanel_Resources node under this element is dispatched only
    /// while this returns true.
    /// </summary>
    protected virtual bool VisitStackPanel(XamlStackPanel nodeXaml)
    {
        return true;
    }

    protected virtual void VisitStackPanelC(XamlStackPanel nodeXaml)
    {
    }

    protected virtual bool VisitStackPanelChildren(XamlStackPanelChildren nodeXaml)
    {
        return true;
    }

    protected virtual void VisitStackPanelChildrenC(XamlStackPanelChildren nodeXaml)
    {
    }

    protected virtual bool VisitStackPanelResources(XamlStackPanelResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitStackPanelResourcesC(XamlStackPanelResources nodeXaml)
    {
    }

    /// <summary>
    /// Ellipse follows the default contract; a nested Ellipse_Resources node is reached through the
    /// child walk.
    /// </summary>
    protected virtual bool VisitEllipse(XamlEllipse nodeXaml)
    {
        return true;
    }

    protected virtual void VisitEllipseC(XamlEllipse nodeXaml)
    {
    }

    protected virtual bool VisitEllipseResources(XamlEllipseResources nodeXaml)
    {
        return true;
    }

    protected virtual void VisitEllipseResourcesC(XamlEllipseResources nodeXaml)
    {
    }

    /// <summary>
    /// Span and Hyperlink elements can contain their own inline parts. The recursion handles any
    /// depth of such nesting, because each inner element passes back through VisitNode.
    /// </summary>
    protected virtual bool VisitSpan(XamlSpan nodeXaml)
    {
        return true;
    }

    protected virtual void VisitSpanC(XamlSpan nodeXaml)
    {
    }

    protected virtual bool VisitSpanInlines(XamlSpanInlines nodeXaml)
    {
        return true;
    }

    protected virtual void VisitSpanInlinesC(XamlSpanInlines nodeXaml)
    {
    }

    protected virtual bool VisitHyperlink(XamlHyperlink nodeXaml)
    {
        return true;
    }

    protected virtual void VisitHyperlinkC(XamlHyperlink nodeXaml)
    {
    }

    protected virtual bool VisitHyperlinkInlines(XamlHyperlinkInlines nodeXaml)
    {
        return true;
    }

    protected virtual void VisitHyperlinkInlinesC(XamlHyperlinkInlines nodeXaml)
    {
    }

    /// <summary>
    /// Shape hooks like this one receive the typed node only; any attribute reading is left to the
    /// override.
    /// </summary>
    protected virtual bool VisitPolygon(XamlPolygon nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPolygonC(XamlPolygon nodeXaml)
    {
    }

    protected virtual bool VisitPolyline(XamlPolyline nodeXaml)
    {
        return true;
    }

    protected virtual void VisitPolylineC(XamlPolyline nodeXaml)
    {
    }

    protected virtual bool VisitGlyphs(XamlGlyphs nodeXaml)
    {
        return true;
    }

    protected virtual void VisitGlyphsC(XamlGlyphs nodeXaml)
    {
    }

    /// <summary>
    /// Text inside a TextBox element arrives at VisitNode(TextNode) only while this returns true.
    /// </summary>
    protected virtual bool VisitTextBox(XamlTextBox nodeXaml)
    {
        return true;
    }

    protected virtual void VisitTextBoxC(XamlTextBox nodeXaml)
    {
    }

    /// <summary>
    /// When this returns true, a ListBox_Items child gets its own VisitListBoxItems call during the
    /// child walk.
    /// </summary>
    protected virtual bool VisitListBox(XamlListBox nodeXaml)
    {
        return true;
    }

    protected virtual void VisitListBoxC(XamlListBox nodeXaml)
    {
    }

    /// <summary>
    /// A line break usually has no children, so returning true or false changes nothing but whether
    /// the empty child loop runs.
    /// </summary>
    protected virtual bool VisitLineBreak(XamlLineBreak nodeXaml)
    {
        return true;
    }

    protected virtual void VisitLineBreakC(XamlLineBreak nodeXaml)
    {
    }

    /// <summary>
    /// Last pair of hooks. A subclass that overrides none of the hooks gets a walk with no
    /// observable effect beyond the calls themselves.
    /// </summary>
    protected virtual bool VisitLabel(XamlLabel nodeXaml)
    {
        return true;
    }

    /// <summary>
    /// Runs after any children of the Label, or straight after VisitLabel when it returned false.
    /// </summary>
    protected virtual void VisitLabelC(XamlLabel nodeXaml)
    {
    }
}
