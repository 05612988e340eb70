/*
 * Reads a length-prefixed group of tagged fields into plain settings and stops at a tag of kind 0.
 */
using System;

internal sealed class MessageOptions
{
	internal int Count;
	internal bool Enabled;
	internal float Scale;
	internal float Offset;
	internal bool Visible;
	internal bool Locked;
	internal bool Printable;
	internal string Caption;
	internal int Index;

	internal MessageOptions()
	{
	}

	/// <summary>
	/// Kinds 1-3, 19-23 and 25 each set one field, and a repeated tag keeps the last value. Kind 24
	/// and any unknown kind are passed to SkipField with the tag's payload.
	/// </summary>
	internal void ReadFrom(RecordReader4 reader)
	{
		reader.ReadLengthAndPush();
		while (true)
		{
			ParseToken atag = reader.ReadTag();
			switch (atag.Kind)
			{
			case 0:
				return;
			case 1:
				this.Count = reader.ReadInt32();
				continue;
			case 2:
				this.Enabled = reader.ReadBool();
				continue;
			case 3:
				this.Scale = reader.ReadFloat();
				continue;
			case 19:
				this.Offset = reader.ReadFloat();
				continue;
			case 20:
				this.Visible = reader.ReadBool();
				continue;
			case 21:
				this.Locked = reader.ReadBool();
				continue;
			case 22:
				this.Printable = reader.ReadBool();
				continue;
			case 23:
				this.Caption = reader.ReadString();
				continue;
			case 25:
				this.Index = reader.ReadInt32();
				continue;
			case 24:
				break;
			}
			reader.SkipField(atag.Payload);
		}
	}
}
