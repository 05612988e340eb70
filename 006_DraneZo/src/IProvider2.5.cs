/// <summary>
/// Declares one getter that returns a StorageRef.
/// </summary>
internal interface IProvider2
{
	StorageRef GetStorage();
}
