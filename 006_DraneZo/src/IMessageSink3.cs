/// <summary>
/// Extends IEventBase with twenty-seven handler methods. Each handler takes the sender first, and
/// every one except HandleDispose ends with an IRangeInfo.
/// </summary>
internal interface IMessageSink3 : IEventBase
{
	/// <summary>
	/// HandleInvoke, HandleBind, HandleLookup and HandleNotify take a CallContext after the name.
	/// </summary>
	void HandleInvoke(object sender, string name, CallContext context, IRangeInfo range);

	/// <summary>
	/// HandleSubmit also takes a target string and an async flag.
	/// </summary>
	void HandleSubmit(object sender, string name, string value, string target, bool async, IRangeInfo range);

	void HandleBind(object sender, string name, CallContext context, string value, IRangeInfo range);

	/// <summary>
	/// HandleToggle, HandleReset, HandleSelect and HandleLookup each carry an extra bool state.
	/// </summary>
	void HandleToggle(object sender, string name, string value, bool state, IRangeInfo range);

	void HandleAssign(object sender, string name, string value, IRangeInfo range);

	void HandleReset(object sender, string name, string value, bool state, IRangeInfo range);

	void HandleCommit(object sender, string name, string value, IRangeInfo range);

	void HandleUpdate(object sender, string name, string value, IRangeInfo range);

	/// <summary>
	/// HandleShutdown takes no name, only the sender and the range.
	/// </summary>
	void HandleShutdown(object sender, IRangeInfo range);

	void HandleFetch(object sender, string name, string value, IRangeInfo range);

	void HandleStore(object sender, string name, string value, IRangeInfo range);

	void HandleLookup(object sender, string name, CallContext context, bool state, IRangeInfo range);

	/// <summary>
	/// HandleMerge is the only handler that takes RequestOptions, alongside its value and target
	/// strings.
	/// </summary>
	void HandleMerge(object sender, string name, string value, string target, RequestOptions options, IRangeInfo range);

	void HandleClone(object sender, string name, string value, IRangeInfo range);

	void HandleRemove(object sender, string name, IRangeInfo range);

	/// <summary>
	/// HandleConfigure takes a ConfigSection where most handlers take a value string.
	/// </summary>
	void HandleConfigure(object sender, string name, ConfigSection section, IRangeInfo range);

	/// <summary>
	/// HandleReplace takes value and target strings, like HandleSubmit and HandleMerge.
	/// </summary>
	void HandleReplace(object sender, string name, string value, string target, IRangeInfo range);

	void HandleDecode(object sender, string name, string value, IRangeInfo range);

	void HandleSync(object sender, string name, string value, IRangeInfo range);

	void HandleFlush(object sender, string name, string value, IRangeInfo range);

	void HandleOpen(object sender, string name, string value, IRangeInfo range);

	void HandleSelect(object sender, string name, string value, bool state, IRangeInfo range);

	/// <summary>
	/// HandleRegister, HandleUnregister, HandleRemove and HandleClose take only a name and a range
	/// after the sender.
	/// </summary>
	void HandleRegister(object sender, string name, IRangeInfo range);

	void HandleUnregister(object sender, string name, IRangeInfo range);

	/// <summary>
	/// HandleDispose alone takes just the sender, with no range.
	/// </summary>
	void HandleDispose(object sender);

	void HandleNotify(object sender, string name, CallContext context, IRangeInfo range);

	void HandleClose(object sender, string name, IRangeInfo range);
}
