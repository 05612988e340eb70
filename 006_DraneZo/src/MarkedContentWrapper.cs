/*
 * Wraps one content operator and collects the text segments added for it. The marked-content id
 * and tag are read only when the operator is a BDC and are null otherwise.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class MarkedContentWrapper {
    private readonly Operator op;

    private List<TextSegment3> operands = new List<TextSegment3>();

    public MarkedContentWrapper(Operator op) {
        this.op = op;
    }

    /// <summary>
    /// Returns the live list, so segments a caller adds or removes through it are visible to the
    /// wrapper.
    /// </summary>
    public List<TextSegment3> GetOperands() {
        return operands;
    }

    public int? GetMarkedContentId() {
        if (!(op is BDC)) {
            return null;
        }
        return ((BDC)op).Properties.MCID;
    }

    public string GetTag() {
        if (!(op is BDC)) {
            return null;
        }
        return ((BDC)op).Tag;
    }

    public void AddOperand(TextSegment3 segment) {
        operands.Add(segment);
    }
}
