/*
 * Runs a counting loop over an execution context's value stack. An unconfigured instance checks
 * for three numbers and a procedure, reads them, clears the stack and appends a configured copy of
 * itself. On each later call, that copy pushes its current counter, appends the procedure and
 * advances by the increment until the counter passes the limit. It then returns true, as it also
 * does when the operand check fails. Integer or double counters are chosen once, when the copy is
 * built.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PatternEmitter : ProviderRegistry, ICustomSerializable
{
    private ArrayNode _procedure = null;
    private int _limit = 0;
    private int _increment = 0;
    private int _current = 0;
    private double _realLimit = 0d;
    private double _realIncrement = 0d;
    private double _realCurrent = 0d;
    /// <summary>
    /// Chooses which set of counter fields Process uses; only the constructors set it.
    /// </summary>
    private bool _isReal = false;

    public PatternEmitter()
    {
    }

    private PatternEmitter(int initial, int increment, int limit, ArrayNode procedure)
    {
        _current = initial;
        _increment = increment;
        _limit = limit;
        _procedure = procedure;
        _isReal = false;
    }

    /// <summary>
    /// No fields are restored here, so a deserialized instance has a null procedure and takes the
    /// setup path.
    /// </summary>
    public PatternEmitter(SerializationInfo info, StreamingContext context)
    {
    }

    public PatternEmitter(double initial, double increment, double limit, ArrayNode procedure)
    {
        _realCurrent = initial;
        _realIncrement = increment;
        _realLimit = limit;
        _procedure = procedure;
        _isReal = true;
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580470449);
    }

    public override bool Process(ExecutionContext context)
    {
        if (_procedure == null)
        {
            if (!context.CheckOperandTypes(typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(ArrayNode)))
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }

            // Operands are read in reverse: the procedure first, then the limit, the increment and
            // the initial value.
            ArrayNode procedure = context.PeekAnb();
            NumericValue3 limit = context.PeekDnh();
            NumericValue3 increment = context.PeekDnh();
            NumericValue3 initial = context.PeekDnh();
            // The whole value stack view is cleared, not just these four operands.
            context.GetValueStackView().Clear();

            // One real operand makes all three doubles, e.g. 1, 0.5, 3 gives a real loop of 1,
            // 1.5, 2, 2.5, 3.
            bool anyReal = (object)limit is NumericValue5 || (object)increment is NumericValue5 || (object)initial is NumericValue5;
            if (anyReal)
            {
                ((ObjectArrayList)context.GetValueStackView()).Append(new PatternEmitter(initial.ToDouble(), increment.ToDouble(), limit.ToDouble(), procedure));
            }
            else
            {
                ((ObjectArrayList)context.GetValueStackView()).Append(new PatternEmitter(initial.ToInt32(), increment.ToInt32(), limit.ToInt32(), procedure));
            }
            return false;
        }

        if (_isReal)
        {
            // Counting up runs while current ≤ limit, e.g. 1, 1, 3 pushes 1, 2, 3, and the next
            // call returns true.
            if (_realIncrement >= 0d && _realCurrent <= _realLimit)
            {
                context.Push(_realCurrent);
                ((ObjectArrayList)context.GetValueStackView()).Append(_procedure);
                _realCurrent += _realIncrement;
                return false;
            }
            // Counting down runs while current ≥ limit, e.g. 3, -1, 1 pushes 3, 2, 1.
            if (_realIncrement < 0d && _realCurrent >= _realLimit)
            {
                context.Push(_realCurrent);
                ((ObjectArrayList)context.GetValueStackView()).Append(_procedure);
                _realCurrent += _realIncrement;
                return false;
            }
        }
        else
        {
            if (_increment >= 0 && _current <= _limit)
            {
                // The counter is pushed before the procedure is appended, and it is advanced only
                // after both.
                context.Push(_current);
                ((ObjectArrayList)context.GetValueStackView()).Append(_procedure);
                _current += _increment;
                return false;
            }
            if (_increment < 0 && _current >= _limit)
            {
                context.Push(_current);
                ((ObjectArrayList)context.GetValueStackView()).Append(_procedure);
                _current += _increment;
                return false;
            }
        }
        // Reached once the counter has passed the limit in the increment's direction.
        return true;
    }
}
