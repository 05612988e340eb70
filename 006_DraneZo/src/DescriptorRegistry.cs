/*
 * On construction, fills the descriptor, flag, registry and error lists inherited from
 * ContentFactory. It creates a ContentStreamInterpreter for an element and a document, optionally
 * reading from a string or a stream. Error descriptors come in two groups. The first is a fixed
 * list built from a looked-up string, a token kind and a number. The second has one entry for each
 * message that ErrorDescriptor reports as known.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class DescriptorRegistry : ContentFactory
{
    internal DescriptorRegistry()
    {
        // The static descriptor fields below are initialized before any instance constructor runs,
        // so these adds never see null even though the fields are declared later in the class.
        GetDescriptors().Add(AlphaDescriptor);
        GetDescriptors().Add(BetaDescriptor);
        GetDescriptors().Add(GammaDescriptor);
        GetDescriptors().Add(DeltaDescriptor);
        GetBoolDescriptors().Add(FlagDescriptor);
        GetRegistryEntries().Add(ItemDescriptorOne);
        GetRegistryEntries().Add(ItemDescriptorTwo);
        GetRegistryEntries().Add(ItemDescriptorThree);
        GetRegistryEntries().Add(ItemDescriptorFour);
        GetRegistryEntries().Add(ItemDescriptorFive);
        // Each fixed entry pairs a message with a TokenKind3 code and a number. Several entries
        // share a code, such as 70 or 108, and differ only in that number and message.
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843649636), (TokenKind3)103, 1));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843641116), (TokenKind3)70, 6));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650855), (TokenKind3)70, 16));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650828), (TokenKind3)70, 17));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650929), (TokenKind3)70, 18));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650917), (TokenKind3)70, 9));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843647850), (TokenKind3)105, 20));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843647835), (TokenKind3)105, 21));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843648695), (TokenKind3)78, 6));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650226), (TokenKind3)108, 7));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650215), (TokenKind3)108, 20));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650186), (TokenKind3)108, 21));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650303), (TokenKind3)108, 24));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650273), (TokenKind3)108, 25));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650260), (TokenKind3)108, 26));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650246), (TokenKind3)108, 18));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650102), (TokenKind3)108, 19));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650078), (TokenKind3)108, 29));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843650054), (TokenKind3)108, 30));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843646933), (TokenKind3)121, 0));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843646948), (TokenKind3)122, 0));
        GetErrorDescriptors().Add(new ErrorDescriptor(StringTable5.Lookup(-843646744), (TokenKind3)123, 0));
        // Known messages are added after the fixed list and use the two-argument constructor,
        // message first and key second.
        foreach (KeyValuePair<int, string> message in ErrorDescriptor.GetKnownMessages())
        {
            GetErrorDescriptors().Add(new ErrorDescriptor(message.Value, message.Key));
        }
    }

    /// <summary>
    /// Each descriptor carries a numeric identifier and a looked-up name. The identifiers 11 to 14,
    /// 65 and 21 to 25 are distinct across all ten fields.
    /// </summary>
    internal static readonly DescriptorBase AlphaDescriptor = new DescriptorBase(11, StringTable5.Lookup(-843641104));
    internal static readonly DescriptorBase BetaDescriptor = new DescriptorBase(12, StringTable5.Lookup(-843641203));
    internal static readonly DescriptorBase GammaDescriptor = new DescriptorBase(13, StringTable5.Lookup(-843641189));
    internal static readonly DescriptorBase DeltaDescriptor = new DescriptorBase(14, StringTable5.Lookup(-843641164));
    internal static readonly BoolDescriptorBase FlagDescriptor = new BoolDescriptorBase(65, StringTable5.Lookup(-843641020), false);
    internal static readonly RegistryEntry ItemDescriptorOne = new RegistryEntry(21, StringTable5.Lookup(-843641007), false);
    internal static readonly RegistryEntry ItemDescriptorTwo = new RegistryEntry(22, StringTable5.Lookup(-843640992), false);
    internal static readonly RegistryEntry ItemDescriptorThree = new RegistryEntry(23, StringTable5.Lookup(-843640961), false);
    internal static readonly RegistryEntry ItemDescriptorFour = new RegistryEntry(24, StringTable5.Lookup(-843641076), false);
    internal static readonly RegistryEntry ItemDescriptorFive = new RegistryEntry(25, StringTable5.Lookup(-843641064), false);

    /// <summary>
    /// All three overloads return the same interpreter type. They differ only in whether the
    /// content comes from nothing, a string or a stream.
    /// </summary>
    internal override ScriptParser CreateInterpreter(GraphicElement3 element, Document7 document)
    {
        return new ContentStreamInterpreter(element, document);
    }

    internal override ScriptParser CreateInterpreter(string content, GraphicElement3 element, Document7 document)
    {
        return new ContentStreamInterpreter(content, element, document);
    }

    internal override ScriptParser CreateInterpreter(Stream stream, GraphicElement3 element, Document7 document)
    {
        return new ContentStreamInterpreter(stream, element, document);
    }
}
