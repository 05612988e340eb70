internal sealed class DefaultFactory : FactoryBase {
	/// <summary>
	/// Each call returns a new instance; nothing is cached.
	/// </summary>
	public static DefaultFactory Create() {
		return new DefaultFactory();
	}
}
