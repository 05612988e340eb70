/// <summary>
/// Handler for node-changed events, receiving the sender and change arguments.
/// </summary>
internal delegate void NodeChangedHandler(object sender, NodeChangedArgs args);
