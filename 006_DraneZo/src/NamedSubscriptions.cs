/// <summary>
/// Two pass-through methods that hand a source, a target and either a name or a number to separate
/// helpers, returning their IDisposable unchanged.
/// </summary>
internal static class NamedSubscriptions {
	internal static class ObjectSubscriptions {
		public static System.IDisposable SubscribeNamed(object source, object target, string name) {
			return zef.gjwc(source, target, name);
		}
		
		public static System.IDisposable SubscribeNumbered(object source, object target, int number) {
			return nxo.dspq(source, target, number);
		}
	}
}
