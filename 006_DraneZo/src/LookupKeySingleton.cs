/// <summary>
/// Holds one instance, created eagerly and returned by every GetInstance call.
/// </summary>
internal sealed class LookupKeySingleton : SingletonBase<LookupKey>
{
	private static readonly LookupKeySingleton instance = new LookupKeySingleton();

	internal static LookupKeySingleton GetInstance()
	{
		return instance;
	}
}
