/// <summary>
/// Builds an array of descriptive strings, one per entry, from a binary reader. The count comes
/// from the head table, and each entry consumes two integers from the metrics table: an id and a
/// remap id.
/// </summary>
internal sealed class TokenTable : NameBase3
{
    private string[] names;

    public string[] GetNames()
    {
        return this.names;
    }

    public static TokenTable FromReader(BinaryDataReader2 reader)
    {
        TokenTable table = new TokenTable();
        int count = reader.ReadHeadTable().cpmm();
        string[] array = new string[count];
        for (int i = 0; i < count; i++)
        {
            int id = reader.ReadMetricsTable().bnfl();
            int remapId = reader.ReadMetricsTable().bnfl();
            // Only an id of -1 selects a remap description, using remap ids 0 to 6; any other
            // remap id leaves that entry null. Any other id yields a message quoting both numbers:
            // for example, id 3 with remap 1 gives "Invalid Id (only [0] acceptable): 3, RemapId
            // 1".
            if (id == -1)
            {
                switch (remapId)
                {
                    case 0:
                        array[i] = "No remap";
                        break;
                    case 1:
                        array[i] = "Swap first two bytes";
                        break;
                    case 2:
                        array[i] = "Swap last two bytes";
                        break;
                    case 3:
                        array[i] = "Swap all bytes";
                        break;
                    case 4:
                        array[i] = "Erase first two bytes";
                        break;
                    case 5:
                        array[i] = "Erase last two bytes";
                        break;
                    case 6:
                        array[i] = "Erase all bytes";
                        break;
                }
            }
            else
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                stringBuilder.AppendFormat("Invalid Id (only [0] acceptable): {0}, RemapId {1}", id, remapId);
                array[i] = stringBuilder.ToString();
            }
        }
        table.names = array;
        return table;
    }
}
