/*
 * Named operator holder that accepts pushed graphics states and operand lists, attaches a binary
 * stream, has a settable parent, and writes into a StringBuilder.
 */
using System.Collections.Generic;
using System.Text;

internal interface IOperatorSink
{
    string GetName();
    void Push(GraphicsState4 state);
    void PushAll(System.Collections.Generic.IList<OperandValue> operands);
    void Attach(IBinaryStream stream);
    DraneZo.Operator GetOperator(int index);
    INodeContainer GetParent();
    void SetParent(INodeContainer parent);
    void WriteTo(System.Text.StringBuilder builder);
}
