/// <summary>
/// Holds a name, value and enabled flag, plus a priority that is 0 unless the four-argument
/// constructor sets it.
/// </summary>
internal sealed class ConfigEntry4 {
	private string name;

	private string value;

	private bool enabled;

	private int priority;

	/// <summary>
	/// With this constructor the priority defaults to 0.
	/// </summary>
	public ConfigEntry4(string name, string value, bool enabled) {
		this.name = name;
		this.value = value;
		this.enabled = enabled;
		priority = 0;
	}

	public ConfigEntry4(string name, string value, bool enabled, int priority) {
		this.name = name;
		this.value = value;
		this.enabled = enabled;
		this.priority = priority;
	}

	public string GetName() {
		return name;
	}

	public string GetValue() {
		return value;
	}

	public bool IsEnabled() {
		return enabled;
	}

	public int GetPriority() {
		return priority;
	}
}
