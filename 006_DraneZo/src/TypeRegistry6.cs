/*
 * Registry entry whose Process either scales the current scope by two numbers or fills a
 * six-element array with a scaling matrix built from them. Its allowed types list holds only
 * ProtocolMessage.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

[Serializable]
internal sealed class TypeRegistry6 : ComponentRegistry
{
    private bool initialized = false;

    public TypeRegistry6()
    {
        // initialized is always false when the constructor runs, so every new instance sets
        // allowedTypes.
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public TypeRegistry6(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580455091);
    }

    private void InitializeAllowedTypes()
    {
        this.allowedTypes = new Type[]
        {
            typeof(ProtocolMessage)
        };
    }

    public override bool Process(ExecutionContext arg)
    {

        if (arg.__neda80eac4ea34327848de079(new Type[]
        {
            typeof(NumericValue3),
            typeof(NumericValue3)
        }))
        {
            // The last type in each list is read first, so transY is read before transX.
            var transY = arg.PeekDnh().ToDouble();
            var transX = arg.PeekDnh().ToDouble();
            arg.GetCurrentScope().Scale(transX, transY);
        }
        else if (arg.__neda80eac4ea34327848de079(new Type[]
                 {
                     typeof(NumericValue3),
                     typeof(NumericValue3),
                     typeof(PayloadNode2)
                 }))
        {
            PayloadNode2 array = arg.PeekOpn();
            if (array.Count() >= 6)
            {
                var d = arg.PeekDnh();
                var a = arg.PeekDnh();
                // Writes the matrix [a 0 0 d 0 0] into the array and appends that same array;
                // operands 2 and 3 give [2 0 0 3 0 0].
                array.SetElement(0, (ProtocolMessage) a);
                array.SetInt(1, 0);
                array.SetInt(2, 0);
                array.SetElement(3, (ProtocolMessage) d);
                array.SetInt(4, 0);
                array.SetInt(5, 0);
                arg.Append((ProtocolMessage) array);
            }
            else
            {
                ProtocolMessage.SendError(arg, new LabelProvider12());
            }
        }
        else
        {
            ProtocolMessage.SendError(arg, new NameOnlyHandler());
        }

        // Returns true on every path, including the error paths.
        return true;
    }
}
