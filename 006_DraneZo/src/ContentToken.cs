/*
 * Describes a content operator token with a name, a state and an operand list, which can be
 * written to a stream writer or appended to a StringBuilder.
 */
using System.Collections.Generic;
using System.Text;

internal interface ContentToken
{
    string GetName();

    void SetState(ContentState info);

    void SetOperands(IList<OperatorValue> list);

    void WriteTo(IStreamWriter writer);

    DraneZo.Operator GetOperator(int index);

    IDocumentNode GetOwner();

    void SetOwner(IDocumentNode owner);

    void AppendTo(StringBuilder sb);
}
