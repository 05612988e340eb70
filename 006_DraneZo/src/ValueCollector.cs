/// <summary>
/// Abstract collector for struct values, extending EncryptionSettingsBase; Collect takes a value
/// alone or with one or more string-to-object pairs.
/// </summary>
internal abstract class ValueCollector<T0> : EncryptionSettingsBase where T0 : struct {
	// Метаданные: Методы
	public abstract void Collect(T0 p0);
	public abstract void Collect(T0 p0, System.Collections.Generic.KeyValuePair<string, object> p1);
	public abstract void Collect(T0 p0, System.Collections.Generic.KeyValuePair<string, object>[] p1);
}
