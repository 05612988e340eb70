/*
 * Reads a record from a token stream after BeginRead. Tokens of kind 1, 2, 3 and 5 fill Offset,
 * Length, IsEnabled and Payload, kind 0 ends the read, and any other kind is skipped by its
 * payload.
 */
using Aspose.Cells;

internal sealed class PayloadRecord
{
	internal uint Offset;
	internal uint Length;
	
	internal bool IsEnabled;

	internal HeaderInfo Payload;

	public PayloadRecord(){}

	/// <summary>
	/// Read from reader
	/// </summary>
	/// <param name="reader"></param>
	/// <returns></returns>
	internal static PayloadRecord Read(RecordReader4 reader)
	{
		PayloadRecord o = new PayloadRecord();
		
		//Start to read elements
		reader.BeginRead();

		// Fields whose token never appears keep their defaults (0, false, null). A repeated token
		// overwrites the earlier value.
		while(true)
		{
			ParseToken token = reader.ReadToken();

			switch (token.Kind)
			{
					//End token
				case 0:
				{
					return o;
				}
				case 1:
				{
					o.Offset = reader.ReadUInt32();
					break;
				}
				case 2:
				{
					o.Length = reader.ReadUInt32();
					break;
				}
				case 3:
				{
					o.IsEnabled = reader.ReadBoolean();
					break;
				}
				case 5:
				{
					o.Payload = HeaderInfo.Deserialize(reader);
					break;
				}					
				default:
				{
					reader.Skip(token.Payload);
					break; 
				}
			}
		}
	}
}
