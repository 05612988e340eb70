/*
 * Immutable triple of an expression source, value options and a flag operand. Clone builds a new
 * instance from the same three references, and ToString prints each on its own labelled line under
 * a heading.
 */
using System;
using System.Text;
namespace Aspose.Cells
{
    internal class DescriptorBase
    {
        private readonly ExpressionSource source;

        private readonly ValueOptions options;

        private readonly FlagOperand flag;

        public DescriptorBase(ExpressionSource source, ValueOptions options, FlagOperand flag)
        {
            // Source and flag must be non-null; options may be null and is stored as given.
            this.source = source ?? throw new ArgumentNullException("Peptide");
            this.options = options;
            this.flag = flag ?? throw new ArgumentNullException("ScanEvent");
        }

        public ValueOptions GetRunner()
        {
            return this.options;
        }

        public ExpressionSource GetContext()
        {
            return this.source;
        }

        public FlagOperand GetOptions()
        {
            return this.flag;
        }

        public object Clone()
        {
            return new DescriptorBase(this.GetContext(), this.GetRunner(), this.GetOptions());
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder("PeptideMatch");
            stringBuilder.AppendLine();
            stringBuilder.Append("  Peptide: ").Append(this.GetContext()).AppendLine();
            stringBuilder.Append("    Scan: ").Append(this.GetRunner()).AppendLine();
            stringBuilder.Append("   Event: ").Append(this.GetOptions()).AppendLine();
            return stringBuilder.ToString();
        }
    }
}
