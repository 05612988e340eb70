/*
 * An operator that takes a stream source from the evaluation stack and replaces it with a document
 * stream. That stream wraps the source's data in a DecryptingStream built with the constants 55665
 * and 4.
 */
using System;
using System.IO;

[Serializable]
internal sealed class StateRestorer : MarkerFormatterBase {
    private bool initialized = false;
    public StateRestorer() {
        if (!initialized) {
            InitializeOperandTypes();
            initialized = true;
        }
    }
    public override string GetTypeName() {
        return StringTable5.Lookup(-845030412);
    }
    private void InitializeOperandTypes() {
        this.OperandTypes = new Type[] { typeof(IStreamSource) };
    }
    public override bool Read(EvalStack stack) {
        IStreamSource source = null;

        // Returns false once a matching operand has been handled, even if an IOException was
        // caught and reported. A non-matching stack reports UnsupportedError and returns true.
        if (stack.MatchesTypes(typeof(IStreamSource))) {
            try {
                source = stack.PeekAsReference();
                ((ObjectList) stack.GetOperands()).Pop();
                ((ObjectList) stack.GetOperands()).Push(new DocumentStream((Stream) new DecryptingStream(source.GetStream(), 55665, 4), true));
            } catch (IOException) {
                DocumentItem.ReportError(stack, new LabelProvider4());
            }
            return false;
        }
        DocumentItem.ReportError(stack, new UnsupportedError());
        return true;
    }
}
