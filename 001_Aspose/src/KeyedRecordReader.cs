internal sealed class KeyedRecordReader
{
 internal long Key;
 internal CellRef Cell;
 internal KeyedRecordReader()
 {
 }
 /// <summary>
 /// Reads tokens until kind 0, then stores the last key and cell read; kinds 1 and 2 set them and
 /// other kinds are skipped by payload.
 /// </summary>
 internal void ReadRecord(RecordReader4 reader, ProtoRecord record)
 {
   reader.bqzm();
   while(true)
   {
    ParseToken token=reader.bqyr();
    if (token.Kind == 0)
    {
     // Key and Cell keep values from earlier calls if a record omits them; a repeated key replaces
     // the earlier entry.
     record.aclm[Key] = Cell;
     return;
    }
    else if (token.Kind == 1)
    {
     // The value is cast to int before it is widened to long, so anything beyond the int range is
     // truncated.
     Key= (int)reader.bqyw();
     continue;
    }else if (token.Kind == 2)
    {
     Cell = CellRef.awwp(reader);
     continue;
    } reader.bqyq(token.Payload);
   }
 }
}
