/// <summary>
/// Holds the working state for one run: four weights, three Direction6 values, two
/// AccumulatingTransform curves, offsets, indices, a value stack, an index map and five snapshot
/// references. The constructor fills in the defaults. InitializeNodes must run before any of the
/// five node fields are read, because until then they are null.
/// </summary>
internal sealed class ColorimetryState {
    internal Interpreter.RoundMode roundMode;
    internal int inputCount;
    internal int outputCount;
    internal bool isActive;
    internal double threshold;
    internal double[] weights;
    internal Direction6 matrixA;
    internal Direction6 matrixB;
    internal MathOperationBase curveA;
    internal MathOperationBase curveB;
    internal Direction6 matrixC;
    internal double offsetX;
    internal double offsetY;
    internal bool autoAdjust;
    internal int rank;
    internal int firstIndex;
    internal int secondIndex;
    internal int thirdIndex;
    internal ObjectSnapshot nodeA;
    internal ObjectSnapshot baseNode;
    internal ObjectSnapshot nodeB;
    internal ObjectSnapshot nodeC;
    internal ObjectSnapshot nodeD;
    internal ValueStack3 valueStack = new ValueStack3();
    internal global::System.Collections.Generic.Dictionary<int, int> indexMap = new global::System.Collections.Generic.Dictionary<int, int>();
    public ColorimetryState() {
        // There are always four weight slots, each set to zero. C# already zeroes new arrays, so
        // the loop only makes the starting value plain to see.
        weights = new double[4];
        for (int i = 0; i < 4; i++) {
            weights[i] = 0.0;
        }

        matrixA = new Direction6();
        // Each of the three Direction6 fields starts with the same Set(1.0, 0.0) call.
        matrixA.Set(1.0, 0.0);
        matrixB = new Direction6();
        matrixB.Set(1.0, 0.0);
        matrixC = new Direction6();
        matrixC.Set(1.0, 0.0);
        curveA = new AccumulatingTransform();
        curveB = new AccumulatingTransform();
        offsetX = 0.0;
        offsetY = 0.0;
        autoAdjust = true;
        rank = 1;
        outputCount = 1;
        roundMode = Interpreter.RoundMode.ToGrid;
    }

    public void InitializeNodes(ShapeContainer shapes) {
        // The cast throws InvalidCastException if GetOutline returns something that is not an
        // OutlineData.
        baseNode = new ObjectSnapshot((OutlineData)shapes.GetOutline());
        // All five fields point to the same snapshot object. A change made through one of them
        // shows through all five until a field is given a new object.
        nodeA = baseNode;
        nodeB = baseNode;
        nodeC = baseNode;
        nodeD = baseNode;
    }
}
