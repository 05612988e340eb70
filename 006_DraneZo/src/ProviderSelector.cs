/*
 * Returns one of four texts chosen by a kind number, each followed by a fixed suffix. Each
 * instance starts with four shared static formatter objects, one per slot, and the setters can
 * replace any slot. GetText picks the slot for kind 1 to 4, calls its Format with null and appends
 * the suffix. Each nested source ignores its argument, returns a fixed decoded string and reports
 * a matching OperandKind3 member.
 */
using System;


internal sealed class ProviderSelector : IEventDispatcher {
    private IStringFormatter firstProvider;
    private IStringFormatter secondProvider;
    private IStringFormatter thirdProvider;
    private IStringFormatter fourthProvider;

    /// <summary>
    /// These defaults are static, so every ProviderSelector shares the same four instances until a
    /// setter replaces one.
    /// </summary>
    private static readonly IStringFormatter defaultFirst = new FirstSource();
    private static readonly IStringFormatter defaultSecond = new SecondSource();
    private static readonly IStringFormatter defaultThird = new ThirdSource();
    private static readonly IStringFormatter defaultFourth = new FourthSource();

    public ProviderSelector() {
        SetFirstProvider(defaultFirst);
        SetSecondProvider(defaultSecond);
        SetThirdProvider(defaultThird);
        SetFourthProvider(defaultFourth);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetFirstProvider(IStringFormatter provider) {
        firstProvider = provider;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetSecondProvider(IStringFormatter provider) {
        secondProvider = provider;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetThirdProvider(IStringFormatter provider) {
        thirdProvider = provider;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetFourthProvider(IStringFormatter provider) {
        fourthProvider = provider;
    }

    public string GetText(int kind, int option) {
        string text;
        switch (kind) {
            case 1: {
                    // Format receives null for every kind, so a replacement formatter must accept
                    // a null argument.
                    text = firstProvider.Format(null);
                    break;
                }
            case 2: {
                    text = secondProvider.Format(null);
                    break;
                }
            case 3: {
                    text = thirdProvider.Format(null);
                    break;
                }
            case 4: {
                    text = fourthProvider.Format(null);
                    break;
                }
            // Kinds outside 1 to 4, such as 0 or 5, throw ArgumentException before any formatter
            // runs.
            default: {
                    throw new System.ArgumentException(StringDecoder2.GetString(1579452198));
                }
        }

        // If Format returns null, concatenation treats it as empty and only the suffix comes back.
        return (text + StringDecoder2.GetString(1580665401));
    }

    private sealed class FirstSource : IStringFormatter {
        [System.Runtime.CompilerServices.SpecialName]
        public OperandKind3 GetFormatInfo() {
            OperandKind3 kind = OperandKind3.First;
            return kind;
        }

        public string Format(object value) {
            var text = StringDecoder2.GetString(1580636653);
            return text;
        }
    }

    internal sealed class SecondSource : IStringFormatter {
        [System.Runtime.CompilerServices.SpecialName]
        public OperandKind3 GetFormatInfo() {
            OperandKind3 kind = OperandKind3.Second;
            return kind;
        }

        public string Format(object value) {
            var text = StringDecoder2.GetString(1580637940);
            return text;
        }
    }

    internal sealed class ThirdSource : IStringFormatter {
        [System.Runtime.CompilerServices.SpecialName]
        public OperandKind3 GetFormatInfo() {
            OperandKind3 kind = OperandKind3.Third;
            return kind;
        }

        public string Format(object value) {
            var text = StringDecoder2.GetString(1580635866);
            return text;
        }
    }

    internal sealed class FourthSource : IStringFormatter {
        [System.Runtime.CompilerServices.SpecialName]
        public OperandKind3 GetFormatInfo() {
            OperandKind3 kind = OperandKind3.Fourth;
            return kind;
        }

        public string Format(object value) {
            var text = StringDecoder2.GetString(1580634241);
            return text;
        }
    }
}
