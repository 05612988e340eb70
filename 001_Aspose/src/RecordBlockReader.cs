/*
 * Reads a token-tagged record stream into fields. After stm.bqzm(), it loops on tokens from
 * stm.bqyr() and dispatches on each token's Kind, returning when a Kind of 0 arrives. Kinds 1 and
 * 6 append to Entries and Items. Kinds 2, 3 and 5 replace Properties, Layout and Offset, so the
 * last occurrence wins. Kind 4 and unknown kinds pass their payload to bqyq.
 */
using System.Collections.Generic;

internal sealed class RecordBlockReader
{
	[FieldFlag]
	internal ParseContext Root;

	internal xh                 Header;

	internal TableDescriptor    Properties;

    internal dil                Layout;

    internal long               Offset;
    internal PayloadMessage4    CurrentItem;
    internal List<PayloadMessage4> Items;
    internal List<xh>           Entries;

    internal RecordBlockReader(ParseContext doc)
    {
        this.Root  = doc;
        this.Items = new List<PayloadMessage4>();
        this.Entries   = new List<xh>();
    }

    internal void ReadFrom(RecordReader4 stm)
    {
        stm.bqzm();

        while (true)
        {
            ParseToken head = stm.bqyr();
            switch (head.Kind)
            {
                case 0:
                    return;
                case 1:
                    // Only the qqw member of the parsed xh is stored in Entries.
                    var rootEntry = xh.qqx(stm);
                    Entries.Add(rootEntry.qqw);
                    break;
                case 2:
                    TableDescriptor docProp = new TableDescriptor();
                    docProp.ReadFrom(stm);
                    this.Properties = docProp;
                    break;
                case 3:
                    dil layout = new dil();
                    layout.alnc(stm);
                    this.Layout = layout;
                    break;
                case 4:
                    stm.bqyq(head.Payload);
                    break;
                case 5:

                    this.Offset = stm.bqyw();

                    break;

                case 6:
                    // CurrentItem ends as the last kind-6 item read, and that item also appears in
                    // Items.
                    this.CurrentItem = PayloadMessage4.Read(stm);
                    this.Items.Add(CurrentItem);
                    break;

                default:
                    stm.bqyq(head.Payload);
                    break;
            }
        }            
    }               
}
