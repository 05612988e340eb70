/// <summary>
/// Reads a length-prefixed message of tagged fields, fills Part from kind 1 and Reader from kind 2,
/// skips all other kinds, and stops at kind 0; a repeated field replaces the object read earlier.
/// </summary>
internal sealed class MessageReader3
	{
		// Fields
		internal PartMessage Part;
		internal MessageReader2 Reader;

		// Constructors
		internal MessageReader3()
		{
		}

		// Methods
		internal void Read(RecordReader4 input)
		{
			input.ReadLengthAndPush();
			while (true)
			{
				ParseToken token = input.ReadTag();
				byte kind = token.Kind;
				if (kind == 0)
				{
					return;
				}
				if (kind != 1)
				{
					if (kind != 2)
					{
						input.SkipField(token.Payload);
					}
					else
					{
						this.Reader = new MessageReader2();
						this.Reader.ReadFrom(input);
					}
				}
				else
				{
					this.Part = new PartMessage();
					this.Part.MergeFrom(input);
				}
			}
		}
	}
