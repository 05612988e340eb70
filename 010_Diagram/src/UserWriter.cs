/*
 * Writes one User as an XML element, optionally compared against a base user. Name attributes
 * appear only when non-empty, Del is always written, and the Value and Prompt child elements are
 * written only when there is no base user or they differ from it.
 */
using System;
using Aspose.Diagram;

internal sealed class UserWriter
{
	private User user;

	private User baseUser;

	private XmlStreamWriter writer;

	internal UserWriter(User user, XmlStreamWriter writer, User baseUser)
	{
		this.user = user;
		this.baseUser = baseUser;
		this.writer = writer;
	}

	internal void WriteUser()
	{
		this.writer.StartElement(StringTable.GetString2(-231419251));
		bool flag = this.user.NameU.Length > 0;
		if (flag)
		{
			this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), this.user.NameU);
		}
		bool flag2 = this.user.Name.Length > 0;
		if (flag2)
		{
			this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231375560), this.user.Name);
		}
		this.writer.WriteAttribute(StringTable.GetString2(-231419205), this.user.Del);
		// With no base user, every value is written. Otherwise Equals on the user's own Value
		// decides, so this user's Value and Prompt must be non-null here.
		bool flag3 = this.baseUser == null || !this.user.Value.Equals(this.baseUser.Value);
		if (flag3)
		{
			this.WriteUserValue();
		}
		bool flag4 = this.baseUser == null || !this.user.Prompt.Equals(this.baseUser.Prompt);
		if (flag4)
		{
			this.WriteUserPrompt();
		}
		this.writer.EndEmptyOrFullElement();
	}

	internal void WriteUserValue()
	{
		this.writer.WriteValueElementNamed(StringTable.GetString2(-231412614), this.user.Value);
	}

	internal void WriteUserPrompt()
	{
		this.writer.WriteStrValueElement(StringTable.GetString2(-231412635), this.user.Prompt);
	}
}
