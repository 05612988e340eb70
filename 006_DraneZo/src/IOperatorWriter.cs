/*
 * Named operator that holds a parent matrix builder, a list of resource operands and document
 * resources. It hands out operators by index, accepts a stream writer and appends to a
 * StringBuilder.
 */
using System.Text;
using System.Collections.Generic;
internal interface IOperatorWriter
{
    string GetName();
    void SetParent(MatrixBuilder parent);
    void SetOperands(IList<ResourceRef> operands);
    void Accept(IStreamWriter3 writer);
    DraneZo.Operator GetOperator(int index);
    IDocumentContext GetResources();
    void SetResources(IDocumentContext resources);
    void Append(StringBuilder builder);
}
