/// <summary>
/// Content node that processes against a MatrixFactory, takes operands, writes itself to a binary
/// writer, appends to a StringBuilder, returns operators by index and links to a parent.
/// </summary>
internal interface IContentNode {
    string GetTag();
    void Process(MatrixFactory matrix);
    void SetOperands(System.Collections.Generic.IList<OperatorOperand> operands);
    void Write(IBinaryWriter writer);
    DraneZo.Operator GetOperator(int index);
    INodeBase GetParent();
    void SetParent(INodeBase parent);
    void Append(System.Text.StringBuilder builder);
}
