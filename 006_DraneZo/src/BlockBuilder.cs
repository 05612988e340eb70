/*
 * Walks a page's content operators in order, keeping a graphics state that save and restore
 * operators push and pop and that every operator is recorded into. Operators outside text objects,
 * except a set of state-only ones, are gathered into a running list. Each path-painting operator
 * closes that list into a Block paired with a clone of the state at that moment. Run BuildBlocks
 * before reading GetBlocks.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class BlockBuilder
{
    private Page2 page;
    /// <summary>
    /// BT raises and ET lowers this count, and operators are kept only while it is exactly zero;
    /// after more ET than BT operators, nothing is kept until the count climbs back.
    /// </summary>
    private int textDepth = 0;

    public BlockBuilder(Page2 page)
    {
        this.page = page;
    }

    private List<Block> blocks = new List<Block>();

    /// <summary>
    /// Operators for the block under construction; this list is handed to the Block and then
    /// replaced with a new one, never cleared, so each block keeps its own list.
    /// </summary>
    private List<Operator> operators = new List<Operator>();

    private GraphicsState state = new GraphicsState();

    private Stack<GraphicsState> savedStates = new Stack<GraphicsState>();

    /// <summary>
    /// Returns the live list, not a copy; it stays empty until BuildBlocks has run.
    /// </summary>
    public List<Block> GetBlocks()
    {
        return this.blocks;
    }

    // non-border operators like: SetRGBColor, SetColor, SetGray, etc.
    private bool IsNonBorderOperator(Operator op)
    {
        if (op is SetRGBColor || op is SetCMYKColor || op is SetGray || op is SetColor || op is SetRGBColorStroke || op is SetCMYKColorStroke || op is SetGrayStroke || op is SetColorStroke || op is SetAdvancedColorStroke || op is SetAdvancedColor || op is SetLineWidth || IsPathEnding(op) || op is LineTo || op is MoveTo || op is Fill || op is FillStroke || op is Stroke || op is ClosePathFillStroke || op is ClosePathStroke || op is CurveTo || op is CurveTo1 || op is CurveTo2 || op is Re)
        {
            return true;
        }
        return false;
    }

    // check operation for finishing path construction (f, f*, S, s, B, B*, b operators)
    private bool IsPathEnding(Operator op)
    {
        if (op is Fill || op is Stroke || op is ClosePathFillStroke || op is ClosePathStroke || op is EOFill || op is FillStroke || op is EOFillStroke)
        {
            return true;
        }
        return false;
    }

    public void BuildBlocks()
    {
        Operator current = null;
        foreach (Operator op in page.dvhf().Contents)
        {
            current = op;
            if (current is GSave)
            {
                // A clone is pushed so that later changes to the current state do not alter the
                // saved copy.
                savedStates.Push(state.Clone());
            }
            else if (current is GRestore)
            {
                // A restore with no matching save leaves the current state as it is.
                if (savedStates.Count > 0)
                {
                    state = savedStates.Pop();
                }
            }
            else if (current is BT)
            {
                this.textDepth++;
            }
            else if (current is ET)
            {
                this.textDepth--;
            }
            else if (current is ConcatenateMatrix)
            {
                // The operand matrix is the left factor and the current matrix the right; their
                // product becomes the new current matrix.
                state.SetMatrix(((ConcatenateMatrix)current).Matrix.Multiply(state.GetMatrix()));
            }
            // Every operator is recorded, including those inside text objects and those left out
            // of blocks below.
            state.Record(current);

            // ET is listed because the depth is already back to zero when it is checked here; BT
            // needs no entry because the depth is already raised. SetColor, SetColorStroke and the
            // advanced color setters are left out, but SetRGBColor, SetGray and the CMYK setters
            // are stored.
            if (this.textDepth == 0 && !(current is ET) && !(current is GRestore) && !(current is GSave) && !(current is Do)
                && !(current is ConcatenateMatrix) && !(current is GS) && !(current is SetColorSpace) && !((current) is SetColorSpaceStroke)
                && !(current is SetAdvancedColorStroke) && !(current is SetAdvancedColor) && !(current is SetLineWidth) && !(current is SetColorStroke) && !(current is SetColor))
            {
                operators.Add(current);
                if (IsPathEnding(current))
                {
                    Block od = null;
                    od = new Block(page, operators, state.Clone());
                    blocks.Add(od);
                    operators = new List<Operator>();
                }
            }
        }
        // Operators after the last path-painting operator still form a block, paired with the
        // final state.
        if (operators.Count > 0)
        {
            Block od = null;
            od = new Block(page, operators, state.Clone());
            blocks.Add(od);
        }
    }
}
