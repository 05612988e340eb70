/// <summary>
/// Lets a sender report a change, described by a ChangeInfo, to a listener.
/// </summary>
internal interface IChangeNotifier
{
	void Notify(object sender, ChangeInfo change);
}
