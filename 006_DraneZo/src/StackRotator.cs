/*
 * Rotates the top items of an evaluation stack. It pops a shift count, then an item count, then
 * that many items, rotates them in a circle and pushes them back.
 */
using System;

internal sealed class StackRotator : Opcode
{
    public override void Execute(EvalStack stack)
    {
        StackItem[] result;
        var row = (int)stack.Pop();
        var col = (int)stack.Pop();
        // The stack must hold at least col items after both counts are popped.
        if (stack.Count < col) throw new ArgumentException(ResourceStrings.GetText(-924196724));
        var cube = new StackItem[col + 2];
        // Filling from the end backward keeps result[0] as the deepest item, so pushing in array
        // order restores the original stacking.
        for (var j = col - 1; j >= 0; --j) cube[j] = stack.Pop();
        cube[col] = new StackItem(col);
        cube[col + 1] = new StackItem(row);
        // These reads only get back the two counts stored just above.
        col = (int)cube[cube.Length - 2];
        row = (int)cube[cube.Length - 1];
        result = new StackItem[col];
        for (var i = 0; i < col; ++i) result[i] = cube[i];
        // Negative counts move items toward the front: [a,b,c] with -1 becomes [b,c,a]. Positive
        // counts move them toward the back: with 1 it becomes [c,a,b]. The last element ends on
        // top.
        if (row < 0)
        {
            var temp = Math.Abs(row);
            for (var i = 0; i < temp; i++)
            {
                var current = result[0];
                for (var j = 0; j < col - 1; j++) result[j] = result[j + 1];
                result[col - 1] = current;
            }
        }
        else
        {
            while (row > 0 && col > 0)
            {
                var current = result[col - 1];
                for (var j = col - 1; j >= 1; j--) result[j] = result[j - 1];
                result[0] = current;
                --row;
            }
        }

        foreach (var val in result) stack.Push(val);
    }
}
