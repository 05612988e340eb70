internal sealed class Atan2Operation : ValidatedArgumentBase {
    
    public override void Execute(OperandStack stack) {
        double denominator = (double) stack.Pop();
        double numerator = (double) stack.Pop();
        // The denominator is popped first. The constant converts radians to degrees.
        stack.Push((StackValue) (System.Math.Atan(numerator / denominator) * 57.29577951308232));
    }
}
