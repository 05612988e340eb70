using System;

// ReSharper disable once CheckNamespace
internal sealed class ConsolePrintFunction : ArgumentDispatcher
{
    public static ConsolePrintFunction Instance;

    public override object CallTwo(double leftNumber, object left, double rightNumber, object right)
    {
        // An argument equal to StringOps.ahgf means its numeric companion is used in its place.
        object val = right == StringOps.ahgf ? (object) rightNumber : ((right == null) ? null : right);
        string message = DescriptionFormatter.Describe((left == StringOps.ahgf ? (object)leftNumber : left), val);
        System.Console.WriteLine(message);
        // Printing yields no value, so callers get null.
        return null;
    }
}
