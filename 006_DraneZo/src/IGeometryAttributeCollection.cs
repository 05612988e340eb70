/// <summary>
/// Attribute collection holding geometry values as IMeasurable2, each with its own getter and
/// setter: x, y, width, height, x1, y1, x2, y2, rx, ry and radius. It keeps the string-keyed node
/// enumeration and IStreamPackage value inherited from IAttributeCollection.
/// </summary>
internal interface IGeometryAttributeCollection : IAttributeCollection, INamedNodeCollection, IDocumentNode, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable {
    IMeasurable2 GetX();
    void SetX(IMeasurable2 value);
    IMeasurable2 GetY();
    void SetY(IMeasurable2 value);
    IMeasurable2 GetWidth();
    void SetWidth(IMeasurable2 value);
    IMeasurable2 GetHeight();
    void SetHeight(IMeasurable2 value);
    IMeasurable2 GetX1();
    void SetX1(IMeasurable2 value);
    IMeasurable2 GetY1();
    void SetY1(IMeasurable2 value);
    IMeasurable2 GetX2();
    void SetX2(IMeasurable2 value);
    IMeasurable2 GetY2();
    void SetY2(IMeasurable2 value);
    IMeasurable2 GetRx();
    void SetRx(IMeasurable2 value);
    IMeasurable2 GetRy();
    void SetRy(IMeasurable2 value);
    IMeasurable2 GetRadius();
    void SetRadius(IMeasurable2 value);
}
