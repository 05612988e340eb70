/*
 * Holds an offset, a length, a label and an ItemCollection payload, each read and written through
 * a get and set pair with no checks on the values.
 */
using Aspose.Finance.Xbrl;


	internal sealed class EntryInfo2
	{

		private long offset;
		private string label;
		private ItemCollection payload;
		private long length;

		public EntryInfo2()
		{
			// The payload starts as an empty collection, so GetPayload returns non-null unless
			// SetPayload was given null.
			payload = new ItemCollection();
		}

		public long GetOffset()
		{
			return offset;
		}
		public void SetOffset(long value)
		{
			offset = value;
		}
		public string GetLabel()
		{
			return label;
		}
		public void SetLabel(string value)
		{
			label = value;
		}
		public ItemCollection GetPayload()
		{
			return payload;
		}
		public void SetPayload(ItemCollection value)
		{
			payload = value;
		}
		public long GetLength()
		{
			return length;
		}
		public void SetLength(long value)
		{
			length = value;
		}
	}
