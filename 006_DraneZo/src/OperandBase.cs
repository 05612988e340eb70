/// <summary>
/// Abstract base holding one integer operand and a wide flag for an owner node. The three Read
/// operand methods throw unless a subclass overrides them, and IsTerminal reports false.
/// DefaultLimit is a shared mutable static that starts at 1000.
/// </summary>
internal abstract class OperandBase : WxyHolderBase
{
    private int operand;

    private bool wide;

    public static int DefaultLimit = 1000;

    protected OperandBase(int operand, NodeBase6 owner, bool wide) : base(owner)
    {
        this.operand = operand;
        this.wide = wide;
    }

    public bool IsWide()
    {
        return wide;
    }

    public int GetOperand()
    {
        return operand;
    }

    public void SetOperand(int value)
    {
        operand = value;
    }

    public virtual int ReadFirstOperand()
    {
        throw new System.Exception(StringDecoder2.GetString(1579546697));
    }

    public virtual int ReadSecondOperand()
    {
        throw new System.Exception(StringDecoder2.GetString(1579546734));
    }

    public virtual int ReadThirdOperand()
    {
        throw new System.Exception(StringDecoder2.GetString(1579546734));
    }

    public override bool IsTerminal()
    {
        return false;
    }
}
