/// <summary>
/// Script-visible event whose nested property bag stores a label and an enabled flag under
/// string-table keys.
/// </summary>
[ScriptExposed]
[ScriptName("InputEvent")]
internal sealed class InputEventHolder : EventBase2
{
	internal sealed class InputEventData : EventBase2.PropertyBag
	{
		public void SetLabel(string label)
		{
			base[StringTable.GetString(243324149)] = label;
		}

		public void SetEnabled(bool enabled)
		{
			base[StringTable.GetString(243585188)] = enabled;
		}
	}
}
