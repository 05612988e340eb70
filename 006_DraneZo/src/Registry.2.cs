internal sealed class Registry
{
	internal static class Defaults
	{
		/// <summary>
		/// Created once at type initialization and shared by all users.
		/// </summary>
		public static readonly rpx DefaultKey = new rpx(twm.ezih(935792110));
	}
}
