	/// <summary>
	/// Stores an integer priority through get/set methods and formats text from a string-table
	/// template.
	/// </summary>
	internal sealed class PriorityFormatter : RecordBase
	{
		private int priority;
		public PriorityFormatter() : base(4)
		{
		}
		public int GetPriority()
		{
			return priority;
		}
		public void SetPriority(int value)
		{
			priority = value;
		}
		public override string FormatText(params string[] args)
		{
			// A placeholder index beyond args.Length makes string.Format throw FormatException.
			return string.Format(StringTable.GetString2(-231421945), args);
		}
	}
