/// <summary>
/// Script-visible event handler that receives the sender and an IEvent.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Extended)]
internal delegate void MessageHandler(object sender, IEvent e);
