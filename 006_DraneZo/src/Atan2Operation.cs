internal sealed class Atan2Operation : ValidatedArgumentBase {
    
    public override void Execute(OperandStack stack) {
        double denominator = (double) stack.Pop();
        double numerator = (double) stack.Pop();
        // The denominator is popped first. The constant converts radians to degrees, and the
        // angle is given between 0 and 360.
        stack.Push((StackValue) ((System.Math.Atan2(numerator, denominator) * 57.29577951308232 + 360) % 360));
    }
}
