/*
 * Models a shape with a start point and an end point, layered on a group node that also holds a
 * list of gradient stops. LoadFromXml reads both points from attributes of the element and then
 * lets the base class parse the rest. Copying goes through Clone, which builds an empty instance
 * and then calls AddChild with the source node. The AddChild override copies the two points before
 * passing the node on to the base.
 */
using System.Collections.Generic;

internal sealed partial class ConnectorShape : XmlGroupNode {
    internal ConnectorShape(ResourceRegistry4 registry, System.Collections.Generic.List<GradientStop> stops, System.Drawing.PointF start, System.Drawing.PointF end) : base(registry, stops) {
        startPoint = start;
        endPoint = end;
    }
    internal ConnectorShape(ResourceRegistry4 registry, System.Drawing.PointF start, System.Drawing.PointF end) : base(registry, new List<GradientStop>()) {
        startPoint = start;
        endPoint = end;
    }
    internal override void LoadFromXml(System.Xml.XmlElement element) {
        // Both point attributes are read with the same true flag before base.LoadFromXml handles
        // the shared parts of the element.
        startPoint = SvgParser.GetPointAttribute(element, StringDecoder2.GetString(1580252807), true);
        endPoint = SvgParser.GetPointAttribute(element, StringDecoder2.GetString(1580252822), true);
        base.LoadFromXml(element);
    }
    internal override void Accept(ContentVisitorBase visitor) {
        visitor.OnTextState(this);
    }
    public System.Drawing.PointF GetStartPoint() {
        System.Drawing.PointF point = startPoint;
        return point;
    }
    public void SetStartPoint(System.Drawing.PointF point) {
        startPoint = point;
    }
    public System.Drawing.PointF GetEndPoint() {
        System.Drawing.PointF point = endPoint;
        return point;
    }
    public void SetEndPoint(System.Drawing.PointF point) {
        endPoint = point;
    }
    internal override void Revalidate() {
        base.Revalidate();
    }
    public ConnectorShape CloneConnector() {
        // Delegates to CreateChild with deep set to true and the inherited context3, so
        // CreateChild must yield a ConnectorShape or the cast throws InvalidCastException.
        ConnectorShape copy = (ConnectorShape) CreateChild(true, context3);
        return copy;
    }
    internal override TreeNode4 Clone(bool deep, ResourceRegistry4 registry) {
        // EnsureValid runs before anything is copied. The copy starts with an empty stop list, and
        // depending on deep it is notified through OnChildRemoved or OnChildAdded before AddChild
        // fills it.
        EnsureValid();
        ConnectorShape copy = new ConnectorShape(registry, new List<GradientStop>());
        bool isDeep = deep;
        if (isDeep) {
            copy.OnChildRemoved(this);
        } else {
            copy.OnChildAdded(this);
        }
        copy.AddChild(this);
        TreeNode4 result = copy;
        return result;
    }
    internal override void AddChild(TreeNode4 node) {
        // The cast throws if node is not a ConnectorShape, and the points are copied before the
        // base merge runs.
        ConnectorShape source = (ConnectorShape) node;
        startPoint = source.startPoint;
        endPoint = source.endPoint;
        base.AddChild(source);
    }
}
