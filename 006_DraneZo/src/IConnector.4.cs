/// <summary>
/// Connector whose origin and destination points, and whose anchor and handle, each have a getter
/// and a setter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal interface IConnector {
    ConnectorPoint Origin();
    void SetOrigin(ConnectorPoint point);
    ConnectorPoint Destination();
    void SetDestination(ConnectorPoint point);
    ConnectorHandle Anchor();
    void SetAnchor(ConnectorHandle handle);
    ConnectorHandle Handle();
    void SetHandle(ConnectorHandle handle);
}
