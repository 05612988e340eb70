/// <summary>
/// COM-visible callback that receives a sender and an event argument.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Provider(ProviderKind.Full)]
internal delegate void ViewUpdateHandler(object sender, dwb e);
