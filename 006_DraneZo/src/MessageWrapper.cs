/// <summary>
/// Wraps one MessageRecord and forwards reads and writes of kind, name and title to that record's
/// odd-named members. Both constructors create the record. ToEnvelope puts the current record
/// inside a MessageAdapter and a new MessageEnvelope.
/// </summary>
internal sealed class MessageWrapper
{
	private MessageRecord message;

	public MessageWrapper()
	{
		SetMessage(new MessageRecord());
	}

	public MessageWrapper(MessageKind kind, string name, string title)
	{
		SetMessage(new MessageRecord(kind, name, title));
	}

	public MessageKind GetKind()
	{
		return GetMessage().ecvb();
	}

	public void SetKind(MessageKind value)
	{
		GetMessage().ecvc(value);
	}

	public string GetName()
	{
		return GetMessage().ecvd();
	}

	public void SetName(string value)
	{
		GetMessage().ecve(value);
	}

	public string GetTitle()
	{
		return GetMessage().ecvf();
	}

	public void SetTitle(string value)
	{
		GetMessage().ecvg(value);
	}

	public MessageRecord GetMessage()
	{
		return message;
	}

	public void SetMessage(MessageRecord value)
	{
		message = value;
	}

	public MessageEnvelope ToEnvelope()
	{
		return new MessageEnvelope(new MessageAdapter(GetMessage()));
	}
}
