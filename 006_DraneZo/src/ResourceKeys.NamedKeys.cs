internal sealed partial class ResourceKeys : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable {
	public sealed partial class ResourceKey : AttributedEntry
	{
		/// <summary>
		/// Five shared ResourceKey instances are created in declaration order when ResourceKey's
		/// static fields initialize. Each is built from the single string that StringResolver.biuy
		/// returns for its integer argument.
		/// </summary>
		public static global::ResourceKeys.ResourceKey FirstKey = new global::ResourceKeys.ResourceKey(global::StringResolver.biuy(-1442506625));

		public static global::ResourceKeys.ResourceKey SecondKey = new global::ResourceKeys.ResourceKey(global::StringResolver.biuy(-1442480191));

		public static global::ResourceKeys.ResourceKey ThirdKey = new global::ResourceKeys.ResourceKey(global::StringResolver.biuy(-1442480351));

		public static global::ResourceKeys.ResourceKey FourthKey = new global::ResourceKeys.ResourceKey(global::StringResolver.biuy(-1442480354));

		/// <summary>
		/// These fields are not readonly, so a reader gets whatever instance the field holds at the
		/// time of reading.
		/// </summary>
		public static global::ResourceKeys.ResourceKey FifthKey = new global::ResourceKeys.ResourceKey(global::StringResolver.biuy(-1442480281));
	}
}
