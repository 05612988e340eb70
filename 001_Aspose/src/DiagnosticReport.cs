/*
 * Wraps the base descriptor state with a required ExportContext2 owner and renders it as
 * multi-line text. The constructor rejects a null owner. ToString writes a header line, then one
 * labelled line each for the owner, the bevc().vly().xlk() value and bevd().
 */
using System;
using System.Text;
using Aspose.Cells.Utility;

internal sealed class DiagnosticReport : DescriptorBase
{
    private readonly ExportContext2 owner;

    public DiagnosticReport(ExportContext2 reportOwner, ExpressionSource source, ValueOptions options, FlagOperand flags)
        : base(source, options, flags)
    {
        owner = reportOwner ?? throw new ArgumentNullException(StringTable.xjd(-301839286));
    }

    public ExportContext2 GetOwner()
    {
        return owner;
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301839289));
        stringBuilder.AppendLine();
        stringBuilder.Append(StringTable.xjd(-301838946)).Append(GetOwner()).AppendLine();
        stringBuilder.Append(StringTable.xjd(-301838855)).Append(bevc().vly().xlk())
            .AppendLine();
        stringBuilder.Append(StringTable.xjd(-301838878)).Append(bevd()).AppendLine();
        return stringBuilder.ToString();
    }
}
