/*
 * Parses function-style measurements, those whose GetInt16() is 41, into a FunctionValue named by
 * the lower-cased title; every other measurement goes to the base resolver. Two function names are
 * recognised. The first needs exactly two arguments and the second exactly one, and a failure in
 * either throws the exception from PropertyHandlerBase.CreateString. Any other function name
 * produces no values, and the method returns null.
 */
#nullable disable
using System.Collections.Generic;

internal class FunctionParser : ExceptionSafeResolver
{
    private StubNode stubParser = new StubNode();
    private ExceptionSafeResolver resolver = new ExceptionSafeResolver();
    private KeywordParser3 keywordParser = new KeywordParser3();

    public FunctionParser()
    {
    }

    public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
    {
        if (a.GetInt16() == 41)
        {
            string name = a.GetTitle().ToLowerInvariant();
            IMeasurement argument = a.Invert();
            List<CssValue3> values = new List<CssValue3>();
            if (name == StringDecoder2.GetString(1580381967))
            {
                // The node after the first argument must exist and have code 0. Example: for
                // argument A whose Floor() is B (code 0), with B.Floor() being C, the two values
                // come from A and C.
                if (argument.Floor() == null)
                {
                    throw PropertyHandlerBase.CreateString(a.GetTitle());
                }
                if (argument.Floor().GetInt16() != 0)
                {
                    throw PropertyHandlerBase.CreateString(a.GetTitle());
                }
                CssValue3 first = keywordParser.ComputeValue(argument, b);
                if (first != null)
                {
                    values.Add(first);
                }
                argument = argument.Floor();
                CssValue3 second = resolver.ComputeValue(argument.Floor(), b);
                if (second != null)
                {
                    values.Add(second);
                }
                // If either sub-parser returns null, fewer than two values remain, and that is
                // rejected.
                if (values.Count != 2)
                {
                    throw PropertyHandlerBase.CreateString(a.GetTitle());
                }
            }
            else if (name == StringDecoder2.GetString(1580381775))
            {
                CssValue3 value = stubParser.ComputeValue(argument, b);
                if (value == null)
                {
                    throw PropertyHandlerBase.CreateString(a.GetTitle());
                }
                values.Add(value);
            }
            if (values.Count > 0)
            {
                return new FunctionValue(name, values.ToArray());
            }
            return null;
        }
        return base.ComputeValue(a, b);
    }
}
