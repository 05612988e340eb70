internal sealed partial class ReportBuilder4 {
	/// <summary>
	/// Rendering state for one scope of the walk. Nested scopes copy sharedState and link back
	/// through parentContext, while list, row, cell and grid handling change listIndex, ownerNode,
	/// pendingSection, contentType and parentBlock in place.
	/// </summary>
	private sealed class RenderContext {
		public string kind;
		public string key;
		public ReportElement targetNode;
		public object syncToken;
		public object ownerNode;
		public object cachedValue;
		public object pendingSection;
		public object session;
		public object sharedState;
		public int listIndex;
		public string sectionName = string.Empty;
		public PageSlotTree pageSlot;
		public HeaderInfo parentBlock;
		public string contentType = StringDecoder2.GetString(1580697898);
		public bool isHandled;
		public ReportBuilder4.RenderContext parentContext;
	}
}
