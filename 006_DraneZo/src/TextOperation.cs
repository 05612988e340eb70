    internal sealed partial class TextOperation
      : OperatorBase
    {
        /// <summary>
        /// Holds the operand text; it is set by the constructor or by SetOperators.
        /// </summary>
        private string text;

        /// <summary>
        /// The parameterless constructor runs first, and then the name is stored as the text.
        /// </summary>
        public TextOperation(string name)
            : this()
        {
            SetText(name);
        }

        public string Text()
        {
            return text;
        }

        private void SetText(string value)
        {
            text = value;
        }

        /// <summary>
        /// Only exactly one operand is accepted, and its string becomes the text. Any other count
        /// clears enabled and leaves the previous text unchanged.
        /// </summary>
        public override void SetOperators(System.Collections.Generic.IList<PdfValue> operands)
        {
            if (operands.Count == 1)
            {
                var operand = operands[0];
                string value = (operand.GetString());
                SetText(value);
            }
            else
            {
                enabled = false;
            }
        }

        protected override void WriteOperands(IByteWriter writer)
        {
            // The text is written in name form, not as a string operand.
            WriteName(writer, Text());
        }

        protected override void ExecuteCore(PageRenderer2 renderer)
        {
        }

        public override DraneZo.Operator GetOperator(int index)
        {
            // Each call creates a new MP wrapper around this same instance.
            return new DraneZo.Operators.MP(index, this);
        }

        public override void AppendTo(System.Text.StringBuilder builder)
        {
            // The text is appended twice with a space between, so "A" produces "A A".
            builder
              .Append(Text()).Append(' ');
            builder.Append(Text());
        }
    }
