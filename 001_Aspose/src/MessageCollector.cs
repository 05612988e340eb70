/// <summary>
/// Reads two levels of records through the shared ParseContext. CollectEntries opens the record for
/// e.Code under RecordId 213, and ReadMessages adds a PayloadMessage4 to messages for each Kind 1
/// token. Each collected message then opens its own record under RecordId 212, and ReadEntries adds
/// bqzb() for each Kind 1 token to context.asnu under that message's Code. In both loops Kind 0
/// ends reading, and any other kind goes to bqyq with its payload.
/// </summary>
internal sealed class MessageCollector {
    private ParseContext context;
    private System.Collections.Generic.List<PayloadMessage4> messages;
    internal MessageCollector(ParseContext c) : base() {
        context = c;
        messages = new System.Collections.Generic.List<PayloadMessage4>();
    }
    internal void CollectEntries(ProtoRecord c, PayloadMessage4 e) {
        RecordReader4 g = context.asoj(e.Code, (RecordId)213, c, true);
        if (g == null) {
            return;
        }
        ReadMessages(g, 1);
        // context.asoi is read after the first pass and passed in the slot that c filled for the
        // first lookup.
        ProtoRecord i = context.asoi;
        foreach (PayloadMessage4 v in messages) {
            ReadMessage(i, v);
        }
    }
    private void ReadMessages(RecordReader4 c, int e) {
        // The calls shown pass 1, so bqzm is skipped.
        if (e < 0) {
            c.bqzm();
        }
        while (true) {
            ParseToken g = c.bqyr();
            int i = g.Kind;
            switch (i) {
            case 0:
                return;
            case 1:
                PayloadMessage4 o = PayloadMessage4.Read(c);
                messages.Add(o);
                continue;
            }
            c.bqyq(g.Payload);
        }
    }
    private void ReadMessage(ProtoRecord c, PayloadMessage4 e) {
        RecordReader4 g = context.asoj(e.Code, (RecordId)212, c, true);
        if (g == null) {
            return;
        }
        ReadEntries(g, 1, e.Code);
    }
    private void ReadEntries(RecordReader4 c, int e, int g) {
        if (e < 0) {
            c.bqzm();
        }
        while (true) {
            ParseToken i = c.bqyr();
            switch (i.Kind) {
            case 0:
                return;
            case 1:
                context.asnu.Add(g, c.bqzb());
                continue;
            }
            c.bqyq(i.Payload);
        }
    }
}
