/*
 * Event node marking a mapping's end, with priority -1 and event kind MappingEnd. It shows a
 * decoded string for display and dispatches visitors to the acceptor's matching handler.
 */
using System.Runtime.CompilerServices;


internal sealed class MappingEndNode : TwoOperandNode

{

    [SpecialName]

    public override int GetPriority()

    {

        return -1;

    }

    [SpecialName]

    internal override EventKind Build()

    {

        return EventKind.MappingEnd;

    }

    public override string ToString()

    {

        return StringDecoder2.GetString(1579474853);

    }

    public override void __n8434553e4cedd6c23429b2a2(IAcceptor yamlVisitor)

    {

        yamlVisitor.__n56c561691aeb901fd37c99a2(this);

    }

}
