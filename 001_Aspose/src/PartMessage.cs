/// <summary>
/// Fills kind and count from a RecordReader4 token stream. MergeFrom loops until a token of kind 0,
/// reads kind for token 1 and count for token 2, and skips any other token through its payload. A
/// repeated token keeps its last value.
/// </summary>
internal sealed class PartMessage
{
    internal jcp kind;
    internal uint count;

    internal PartMessage()
    {
        kind = default(jcp);
    }

    internal void MergeFrom(RecordReader4 reader)
    {
        reader.bqzm();
        while (true)
        {
            ParseToken token = reader.bqyr();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    kind = (jcp)reader.bqzh();
                    break;
                case 2:
                    count = reader.bqzd();
                    break;
                default:
                    reader.bqyq(token.Payload);
                    break;
            }
        }
    }
}
