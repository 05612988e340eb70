/*
 * Evaluates a function of one named argument: it parses that argument's text as a double using the
 * locale parser it is given, then passes the number through a scaler. The text is parsed again on
 * every call to Evaluate.
 */
using System;

/// <summary>
/// Function that parses its single argument and passes it through a scaler.
/// </summary>
internal sealed class SingleArgumentFunction : Evaluator
{
    private IScaler _scaler;
    private string _argumentName;

    public SingleArgumentFunction(string[] arguments, IScaler scaler)
    {
        // The array must have at least two entries. Only the entry at index 1 is kept, and index 0
        // is ignored.
        if (arguments.Length < 2)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580867391), StringDecoder2.GetString(1580867376));
        }

        _argumentName = arguments[1];
        _scaler = scaler;
    }

    public double Evaluate(ILocaleNumberParser parser)
    {
        // The scaler receives exactly the value the parser returns.
        double value = NumberParser3.ParseDouble(GetArgumentName(), parser);
        return _scaler.Scale(value);
    }

    public string GetArgumentName()
    {
        return _argumentName;
    }
}
