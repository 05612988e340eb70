internal sealed partial class dje_qUPYEY7PSSA4U2A8A2BFYX6VBEBYPJWPMGYWJY3TH8USAS8Q7WM2Q_ejd
{
	/// <summary>
	/// Callback signature that receives the owning instance along with an ah value.
	/// </summary>
	private delegate void HostActionCallback(dje_qUPYEY7PSSA4U2A8A2BFYX6VBEBYPJWPMGYWJY3TH8USAS8Q7WM2Q_ejd owner, ah action);

	/// <summary>
	/// Matches the parameter shape of MethodBase.Invoke: a target and its arguments.
	/// </summary>
	private delegate object DynamicInvoker(object target, object[] arguments);
}
