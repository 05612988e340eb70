/*
 * Wraps an AsnElement as a numbered choice, keeping the tag number as the kind and the wrapped
 * element as the payload. Wrap is the entry point: it returns an Operand2 unchanged, and for an
 * AsnElement it reads the tag number and builds the wrapper that tag calls for.
 */
using System;

internal sealed class Operand2 : AsnElement
{
    private readonly AsnSequence payload;
    private readonly int kind;

    public Operand2(AsnSequence sequence)
    {
        payload = sequence;
        kind = 4;
    }

    public Operand2(int choice, AsnElement element)
    {
        // The as-cast keeps the element only when it is an AsnSequence, so for choices 0, 5 and 7
        // the payload is null and only the kind survives.
        payload = element as AsnSequence;
        kind = choice;
    }

    public int GetKind()
    {
        return kind;
    }

    public AsnSequence GetPayload()
    {
        return payload;
    }

    public static Operand2 Wrap(object obj)
    {
        if (obj is Operand2)
        {
            return (Operand2)obj;
        }
        AsnElement element = obj as AsnElement;
        if (element != null)
        {
            int choice = element.ReadLongTagNumber();
            switch (choice)
            {
                case 6:
                    return new Operand2(choice, new AsnSequence(element));
                case 0:
                    return new Operand2(choice, new AsnElement(element));
                // Tag 3 is rejected here, while any tag not listed, such as 1, 2 or 9, leaves the
                // switch and reaches the exception below.
                case 3:
                    throw new ArgumentException("Invalid choice: " + choice.ToString());
                case 4:
                    return new Operand2(new AsnSequence(element));
                case 5:
                    return new Operand2(choice, new AsnElement(element));
                case 7:
                    return new Operand2(choice, new AsnElement(element));
                case 8:
                    return new Operand2(choice, new TaggedOperand(element));
            }
        }

        // A non-AsnElement argument also ends here, and a null argument fails at obj.GetType()
        // with a NullReferenceException.
        throw new ArgumentMissingException("Unknown object in getInstance: " + obj.GetType().FullName);
    }
}
