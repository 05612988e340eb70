using System.Collections.Generic;
using System.Text;
using DraneZo.Operators;

/// <summary>
/// 	The implemenation of BMC command
/// </summary>
internal sealed partial class MarkedContentBegin : OperatorBase
{
    /// <summary>
    /// 	Records the tag value in the 'BMC' command.
    /// </summary>
    private string tag;

    public MarkedContentBegin(string tag) : this()
    {
        SetValue(tag);
    }

    /// <summary>
    /// 	Gets the tag value in the 'BMC' command.
    /// </summary>
    /// <returns>Tag</returns>
    public string GetTag()
    {
        return tag;
    }

    /// <summary>
    /// 	Sets the tag value in the 'BMC' command.
    /// </summary>
    private void SetValue(string value)
    {
        tag = value;
    }


    protected override void Apply(GraphicsState4 info)
    {
        OperatorList gs = info.GetContentContext().GetOperatorList();
        MarkedContentEntry r = new MarkedContentEntry();
        GraphicsState4 i = info;

        // Each BMC pushes one entry together with the state it began in. PDF requires a matching
        // EMC to close it.
        gs.Push(r, i);
    }

    public override DraneZo.Operator
        CreateOperator(int index)
    {
        return new BMC(index, this);
    }

    public override void ReadOperands(IList<OperandValue> operands)
    {
        if (operands.Count == 1)
        {
            OperandValue arg = operands[0];
            string value = arg.ToName();
            // A missing or empty name is replaced by a fixed tag, so WriteOperands and AppendTo
            // always have a name to write.
            SetValue(string.IsNullOrEmpty(value)
                ? StringTable5.Lookup(-844739806)
                : value);
        }
        else
        {
            // Any operand count other than one marks the operator invalid and leaves the earlier
            // tag in place.
            IsValid = false;
        }
    }

    protected override void WriteOperands(IBinaryStream stream)
    {
        WriteName(stream, GetTag());
    }

    public override void AppendTo(StringBuilder sb)
    {
        // The tag is passed to the format text as its only argument, and the trailer follows.
        sb.AppendFormat(StringTable5.Lookup(-844186305), GetTag());
        sb.Append(GetTrailer());
    }
}
