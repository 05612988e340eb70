/*
 * Evaluates a function of two named arguments: it parses both argument texts as doubles with the
 * locale parser it is given, then combines them with a binary operator. The parsing happens on
 * every call to Evaluate.
 */
using System;

/// <summary>
/// Function that parses two arguments and combines them with a binary operator.
/// </summary>
internal sealed class TwoArgumentFunction : Evaluator
{
    private BinaryOperatorBase _operator;
    private string _firstName;
    private string _secondName;

    public TwoArgumentFunction(string[] arguments, BinaryOperatorBase binaryOperator)
    {
        // The array must have at least three entries. Entries 1 and 2 become the operands, and
        // entry 0 is ignored.
        if (arguments.Length < 3)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580867552), StringDecoder2.GetString(1580867376));
        }

        _firstName = arguments[1];
        _secondName = arguments[2];
        _operator = binaryOperator;
    }

    public double Evaluate(ILocaleNumberParser parser)
    {
        // The first argument is parsed before the second. A failure in the first stops evaluation
        // before the second is read.
        double first = NumberParser3.ParseDouble(GetFirstName(), parser);
        double second = NumberParser3.ParseDouble(GetSecondName(), parser);
        // Operand order is kept: the first argument's value goes first to the operator.
        return _operator.__nb0a6993a39cf3df79305dd04(first, second);
    }

    public string GetFirstName()
    {
        return _firstName;
    }

    public string GetSecondName()
    {
        return _secondName;
    }
}
