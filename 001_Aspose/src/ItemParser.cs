/// <summary>
/// Reads one length-prefixed block of tagged fields from a RecordReader4, keeping only the field of
/// kind 2 as Header.
/// </summary>
internal sealed class ItemParser
{
    internal Point2D Header;

    public ItemParser()
    {
    }
    
    internal void ReadFrom(RecordReader4 reader)
    {
        reader.ReadLengthAndPush();
	    while (true)
	    {
            ParseToken token = reader.ReadTag();
            switch (token.Kind)
            {
                // Kind 0 ends reading; a repeated kind 2 overwrites Header.
                case 0: 
                    return; 
                case 2: 
                    this.Header = Point2D.ReadPoint(reader); 
                    break;
                default: 
                    reader.SkipField(token.Payload); 
                    break; 
            }
        }
    }
}
