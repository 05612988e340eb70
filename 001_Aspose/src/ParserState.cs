/// <summary>
/// Holds an index and three strings. DrainRecords calls bqzm, then passes each token's payload from
/// bqyr to bqyq until a token of kind 0 appears.
/// </summary>
internal sealed class ParserState {
    internal int Index;
    internal string firstText;
    internal string secondText;
    internal string thirdText;
    public ParserState() { }
    internal static void DrainRecords(RecordReader4 c) {
        c.bqzm();
        while (true) {
            ParseToken e = c.bqyr();
            switch (e.Kind) {
                case 0:
                    return;
                case 1:
                    c.bqyq(e.Payload);
                    continue;
                default:
                    c.bqyq(e.Payload);
                    continue;
            }
        }
    }
}
