/// <summary>
/// Receives an event, together with its sender and an EventInfo, through Handle.
/// </summary>
internal interface IEventSink{void Handle(object sender,EventInfo e);}
