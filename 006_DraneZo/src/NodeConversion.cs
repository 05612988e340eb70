/*
 * Converts values both ways between tagged PdfValue instances and stream object nodes. ToNode
 * switches on the value's kind and builds objects through PdfObjectFactory under the given
 * DocumentContext, recursing into arrays and dictionaries. References become string objects
 * through ToFieldTarget. FromNode goes the other way, probing a node's typed views in a fixed
 * order and converting through the first non-null one. Either direction throws PdfException when
 * nothing matches.
 */
using System.Collections.Generic;

internal static class NodeConversion
{
    internal static IStreamObject ToNode(this PdfValue a, DocumentContext b)
    {
        var obj = a.Kind;
        switch (obj)
        {
            case ValueKind.Array:
            {
                PdfValue[] array = a.GetArray();
                // The array is presized to the element count, and children are converted
                // recursively in source order.
                var obj2 = PdfObjectFactory.CreateArrayWithCapacity(b, array.Length);
                foreach (PdfValue obj3 in array)
                {
                    obj2.Add(ToNode(obj3, b));
                }
                return obj2;
            }
            case ValueKind.Boolean:
                return PdfObjectFactory.CreateBoolean(a.GetBool());
            case ValueKind.Dictionary:
            {
                Dictionary<string, PdfValue> obj4 = a.GetDictionary();
                // The nullable flag is passed unset; entries are then converted and added in the
                // dictionary's key enumeration order.
                INamedValueMap obj5 = PdfObjectFactory.CreateStreamDictionary(b, new bool?());
                foreach (string text in obj4.Keys)
                {
                    obj5.SetChild(text, ToNode(obj4[text], b));
                }
                return obj5;
            }
            case ValueKind.Integer:
                return PdfObjectFactory.CreateNumber(a.GetInt());
            case ValueKind.String:
                // A String kind is built as a name object, not a string object; string objects are
                // produced only for references in ToFieldTarget.
                return PdfObjectFactory.CreateName(a.GetString());
            case ValueKind.Null:
                return PdfObjectFactory.CreateNull();
            case ValueKind.Real:
                return PdfObjectFactory.CreateRealNumber(a.GetDouble());
            case ValueKind.Reference:
                return ToFieldTarget(a.GetReference(), b);
            // Any kind not listed above ends here, so a new ValueKind needs its own case.
            default:
                throw new DraneZo.PdfException(StringDecoder2.DecodeString(1581179255));
        }
    }

    internal static ITextCursor ToFieldTarget(this SignatureKey a, DocumentContext b)
    {
        // The key's name and escape flag go into the new string object; the owner is attached
        // afterward as its state.
        ITextCursor cursor = PdfObjectFactory.CreateStringObjectWithFlag(a.Name, b, a.IsEscaped);
        cursor.SetState(a.GetOwner());
        return cursor;
    }

    /// <summary>
    /// The probe order matters: a node exposing several views is converted by the first one found,
    /// from array through flag, map, number, named value, null and text cursor.
    /// </summary>
    internal static PdfValue FromNode(this IStreamObject a)
    {
        IMutableNodeList obj = a.GetSdl();
        if (obj != null)
        {
            PdfValue[] array = new PdfValue[obj.GetCount()];
            for (int i = 0; i < obj.GetCount(); i++)
            {
                array[i] = FromNode(obj[i]);
            }
            return new PdfValue(array);
        }

        IFlagValue obj2 = a.GetFwk();
        if (obj2 != null)
        {
            return new PdfValue(obj2.GetFlag());
        }

        INamedValueMap obj3 = a.GetNamedValueMap();
        if (obj3 != null)
        {
            Dictionary<string, PdfValue> dictionary =
                new Dictionary<string, PdfValue>(obj3.Keys().Count);

            foreach (string text in obj3.Keys())
            {
                dictionary[text] = FromNode(obj3[text]);
            }

            return new PdfValue(dictionary);
        }

        INumericValue obj4 = a.GetSm();
        if (obj4 != null)
        {
            // A number is kept as a double when CommonHelpers.IsNonInteger reports its Precision
            // value as non-integer; otherwise it is read through IntValue.
            if (CommonHelpers.IsNonInteger(obj4.Precision()))
            {
                return new PdfValue(obj4.Precision());
            }

            return new PdfValue(obj4.IntValue());
        }

        INamedValue obj5 = a.GetYuv();
        if (obj5 != null)
        {
            return new PdfValue(obj5.GetValue());
        }

        // A null object is recognised by its view being present and yields default(PdfValue).
        if (a.GetNullObject() != null)
        {
            return default(PdfValue);
        }

        // Rebuilds a SignatureKey from the cursor, the reverse of ToFieldTarget.
        ITextCursor obj6 = a.GetEpg();
        if (obj6 != null)
        {
            string line = obj6.ReadLine();
            bool isAtEnd = obj6.IsAtEnd();
            IStringOps state = obj6.GetState();
            // Object and generation numbers are both null when the cursor has no PdfValue, and
            // both come from it otherwise.
            int? objectNumber = obj6.GetPdfValue() == null
                ? (int?)null
                : obj6.GetPdfValue().GetObjectNumber();
            int? generationNumber = obj6.GetPdfValue() == null
                ? (int?)null
                : obj6.GetPdfValue().GetGenerationNumber();
            return new PdfValue(new SignatureKey(line, isAtEnd, state, objectNumber, generationNumber));
        }

        // Reached only when none of the probed views exist on the node.
        throw new DraneZo.PdfException(StringDecoder2.DecodeString(1581179159));
    }
}
