using System.Resources;

/// <summary>
/// Event delegate that receives the sender and an hql argument object.
/// </summary>
internal delegate void PropertyChangedHandler(object sender, hql args);
