/// <summary>
/// Visitor over rendered content with one callback for each element kind, such as lines,
/// rectangles, images, text, paths, shapes, groups, layers, styles, fonts and brushes. Further
/// callbacks handle plain values, lists, maps, dictionaries and their entries, changes, matrices,
/// transforms and properties. Flush and Finish take no arguments.
/// </summary>
internal interface IRenderVisitor2 : IPropertyAccessor
{
    void VisitLine(PageCache item);
    void VisitRect(PageCache item);
    void VisitImage(Dimensions3 item);
    void VisitText(ColorSpec item);
    void VisitObject(object item);
    void VisitPath(BoundingBox3 item);
    void VisitValue(object item);
    void VisitMap(object key, ElementList3<object> items);
    void VisitList(ElementList3<object> items);
    void VisitShape(Checks item);
    void VisitGroup(LayoutSegment item);
    void VisitLayer(BlockNode item);
    void VisitStyle(ExtentGroup item);
    void VisitItem(PriceBand item, object value, bool flag);
    void Flush();
    void VisitDictionary(ElementList3<object> items);
    void VisitEntry(string name, object value);
    void VisitFont(Staff item);
    void VisitBrush(Staff item);
    void VisitChange(ChangeEvent item);
    void VisitMatrix(BindingInfo item);
    void VisitTransform(BindingInfo item);
    void VisitProperty(PriceBand item, object value);
    void Finish();
}
