/// <summary>
/// Event callback that receives a sender and state change arguments.
/// </summary>
internal delegate void ErrorEventHandler(object sender, StateChangedArgs e);
