/*
 * Parses small expression forms from the item stream in innerNode, building a node tree through
 * gwan and a typed result for each rule. Each rule reads the kind number at offset 1, picks an
 * alternative, consumes the tokens it expects and attaches them as children of a node made by
 * gwan.__nef1150d59ecea0ae25ab4adc. Nested rules are called between apgn(kind) and a decrement of
 * apgh.LastIndex, and their formats are appended as children. ParsePrimary dispatches to
 * ParseLiteral and ParseList, and ParseLiteral dispatches to ParseBoolean and ParseNumber. A
 * ResolutionException inside a rule is handed to two handlers, and the rule returns a result whose
 * format is built by gwan.CreateNodeFromParts, so a caller always gets a result object back.
 */
using System;

internal sealed partial class ExpressionParser : NodeBinding
{
    /// <summary>
    /// Accepts one token whose kind is in a fixed set and wraps it in a node; it produces no
    /// semantic value, only the format and the two span values.
    /// </summary>
    private ExpressionParser.LockSlot ParseUnary()
    {
        ExpressionParser.LockSlot lockSlot_1 = new ExpressionParser.LockSlot();
        // The item at offset 1 is stored before anything is consumed, so it marks the start of
        // this rule's span; the error path reuses it as the start of the recovery node.
        lockSlot_1.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode node_1 = null;
        IRankedItem token_1 = null;
        try
        {
            node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
            // token_1 is read before innerNode.Clear() runs, so the child node is built from the
            // item that was at offset 1 when the check was made.
            token_1 = innerNode.__nac31369518414f91501dcc1c(1);
            // Kind numbers are matched as single values or inclusive ranges: 74 and 75 are
            // accepted through the 74..75 range, while 76 matches nothing and reaches the throw
            // below.
            if (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 4 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 14 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 19 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 24 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 26 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 29 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 32 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 43 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 46 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 51 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 53 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 56 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 58 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 63 || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 74 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 75) || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 79 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 80) || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 89 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 101 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 115 || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 120 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 121) || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 123 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 136 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 144 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 148 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 150 || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 154 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 155) || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 163)
            {
                // innerNode.Clear() is the only step that takes the token in this rule; no
                // expected kind is passed as the other rules do through
                // __n26480125a8969983427dba08.
                innerNode.Clear();
                gwan.AppendChild(node_1, gwan.CreateNodeFromToken(token_1));
                // apgh.IsInline is set to false only on the accepting path; the throwing path
                // leaves it as it was.
                apgh.IsInline = false;
                // The item at offset -1, read after the token is taken, marks the end of the span
                // that SetAttribute records with the start value.
                lockSlot_1.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
                lockSlot_1.SetFormat(gwan.UnwrapNode(node_1));
                // SetAttribute must follow SetFormat, because it reads the format back through
                // GetFormat and would otherwise get whatever the result held before.
                gwan.SetAttribute(lockSlot_1.GetFormat(), (IRankedItem)lockSlot_1.GetPrimaryValue(), (IRankedItem)lockSlot_1.GetSecondaryValue());
            }
            else
            {
                // Any kind outside the set ends the rule with a DiagnosticMessage; no node is
                // appended and no format is set on this path.
                throw new DiagnosticMessage(null, innerNode);
            }
        }
        catch (ResolutionException exception_1)
        {
            // The exception goes first to __n818ded93a1d9589ccb44e978 and then, with innerNode, to
            // __n1633cf00fcca09e111911360, before the recovery node is built.
            __n818ded93a1d9589ccb44e978(exception_1);
            __n1633cf00fcca09e111911360(innerNode, exception_1);
            // The recovery node spans from the stored start value to the item now at offset -1 and
            // carries the exception, replacing any partly built format.
            lockSlot_1.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)lockSlot_1.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), exception_1));
        }
        return lockSlot_1;
    }

    /// <summary>
    /// Same shape as ParseUnary with a different accepted set: one token is taken with
    /// innerNode.Clear() and wrapped, and no semantic value is set.
    /// </summary>
    private ExpressionParser.BinaryResult ParseBinary()
    {
        ExpressionParser.BinaryResult binaryResult_1 = new ExpressionParser.BinaryResult();
        binaryResult_1.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode node_1 = null;
        IRankedItem token_1 = null;
        try
        {
            node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
            token_1 = innerNode.__nac31369518414f91501dcc1c(1);
            // Ranges are inclusive on both ends, so 93..98 accepts six kinds; for example 95
            // passes, while 99 and 92 fail every term and reach the throw.
            if (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 5 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 8 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 11 || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 27 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 28) || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 33 || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 39 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 40) || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 42 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 48 || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 64 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 65) || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 77 || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 81 || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 84 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 86) || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 90 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 91) || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 93 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 98) || innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 104 || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 106 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 107) || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 113 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 114) || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 124 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 126) || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 131 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 135) || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 137 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 140) || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 146 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 147) || (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) >= 168 && innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) <= 169))
            {
                innerNode.Clear();
                gwan.AppendChild(node_1, gwan.CreateNodeFromToken(token_1));
                apgh.IsInline = false;
                binaryResult_1.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
                binaryResult_1.SetFormat(gwan.UnwrapNode(node_1));
                gwan.SetAttribute(binaryResult_1.GetFormat(), (IRankedItem)binaryResult_1.GetPrimaryValue(), (IRankedItem)binaryResult_1.GetSecondaryValue());
            }
            else
            {
                // An unmatched kind raises DiagnosticMessage; whether the catch below sees it
                // depends on that type's relation to ResolutionException.
                throw new DiagnosticMessage(null, innerNode);
            }
        }
        catch (ResolutionException exception_1)
        {
            __n818ded93a1d9589ccb44e978(exception_1);
            __n1633cf00fcca09e111911360(innerNode, exception_1);
            // As in the other rules, the format is replaced by a node from CreateNodeFromParts
            // spanning the stored start to the current offset -1 item.
            binaryResult_1.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)binaryResult_1.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), exception_1));
        }
        return binaryResult_1;
    }

    /// <summary>
    /// Turns one literal token, or a boolean or number sub-rule, into a value in loopTarget; the
    /// first switch picks an alternative from the kind, the second builds it.
    /// </summary>
    private ExpressionParser.LiteralResult ParseLiteral()
    {
        ExpressionParser.LiteralResult literalResult_1 = new ExpressionParser.LiteralResult();
        literalResult_1.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode node_1 = null;
        int int32_1;
        int int32_2;
        IRankedItem token_1 = null;
        IRankedItem token_2 = null;
        IRankedItem token_3 = null;
        ExpressionParser.BooleanResult booleanResult_1 = null;
        ExpressionParser.InitializerNode initializerNode_1 = null;
        INode node_2 = null;
        INode node_3 = null;
        INode node_4 = null;
        try
        {
            // The initial 5 is always overwritten or abandoned, because every case of the
            // following switch assigns int32_2 or throws.
            int32_2 = 5;
            int32_1 = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
            // Kind to alternative: 36, 68 and 112 go to 3 (number), 54 and 156 to 2 (boolean), 108
            // to 1, 145 to 4, and 129 to 5.
            switch (int32_1)
            {
                case 36:
                case 68:
                case 112:
                    int32_2 = 3;
                    break;
                case 54:
                case 156:
                    int32_2 = 2;
                    break;
                case 108:
                    int32_2 = 1;
                    break;
                case 145:
                    int32_2 = 4;
                    break;
                case 129:
                    int32_2 = 5;
                    break;
                default:
                    // A kind outside the eight listed ones raises DescribedItem2 with 3 as its
                    // second argument; ParseBoolean, ParseNumber and ParsePrimary pass 4, 5 and 6
                    // at the same point.
                    throw new DescribedItem2(string.Empty, 3, 0, innerNode);
            }
            // The default branch handles only alternative 5, since the first switch yields values
            // 1 to 5.
            switch (int32_2)
            {
                case 1:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    // The expected kind 108 is passed together with IdentifierKind, and the token
                    // returned supplies the label that becomes a NamedItem4.
                    token_1 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 108, IdentifierKind);
                    node_2 = gwan.CreateNodeFromToken(token_1);
                    gwan.AppendChild(node_1, node_2);
                    literalResult_1.loopTarget = new NamedItem4(token_1.GetLabel());
                    break;
                case 2:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    // apgn(BooleanKind) before the call and the apgh.LastIndex decrement after it
                    // bracket the nested rule; the same pair is used around every nested rule in
                    // this file.
                    apgn(BooleanKind);
                    booleanResult_1 = ParseBoolean();
                    apgh.LastIndex--;
                    gwan.AppendChild(node_1, booleanResult_1.GetFormat());
                    // The boolean is taken from booleanResult_1.flag and tagged with
                    // TypeCode.Boolean so the value and its type travel together.
                    literalResult_1.loopTarget = new PreprocessorNode(booleanResult_1.flag, System.TypeCode.Boolean);
                    break;
                case 3:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    apgn(NumberKind);
                    initializerNode_1 = ParseNumber();
                    apgh.LastIndex--;
                    gwan.AppendChild(node_1, initializerNode_1.GetFormat());
                    // Every number, including octal and hex ones that ParseNumber reads as a long,
                    // arrives here as a double tagged with TypeCode.Double.
                    literalResult_1.loopTarget = new PreprocessorNode(initializerNode_1.weightValue, System.TypeCode.Double);
                    break;
                case 4:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    token_2 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 145, StringKind);
                    node_3 = gwan.CreateNodeFromToken(token_2);
                    gwan.AppendChild(node_1, node_3);
                    // The token label goes through UnescapeLiteral before it is stored, and the
                    // result is tagged with TypeCode.String.
                    literalResult_1.loopTarget = new PreprocessorNode(UnescapeLiteral(token_2.GetLabel()), System.TypeCode.String);
                    break;
                default:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    token_3 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 129, NameKind);
                    node_4 = gwan.CreateNodeFromToken(token_3);
                    gwan.AppendChild(node_1, node_4);
                    // The same label is passed to both GetParentPath and GetLastSegment, and
                    // TextPair2 holds the two pieces.
                    literalResult_1.loopTarget = new TextPair2(GetParentPath(token_3.GetLabel()), GetLastSegment(token_3.GetLabel()));
                    break;
            }
            // The end value is read after whichever alternative ran, so the span covers nested
            // rule tokens as well as single ones.
            literalResult_1.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            literalResult_1.SetFormat(gwan.UnwrapNode(node_1));
            gwan.SetAttribute(literalResult_1.GetFormat(), (IRankedItem)literalResult_1.GetPrimaryValue(), (IRankedItem)literalResult_1.GetSecondaryValue());
        }
        catch (ResolutionException exception_1)
        {
            __n818ded93a1d9589ccb44e978(exception_1);
            __n1633cf00fcca09e111911360(innerNode, exception_1);
            literalResult_1.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)literalResult_1.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), exception_1));
        }
        return literalResult_1;
    }
    /// <summary>
    /// Reads a true or false token and sets flag; the two accepted kinds, 156 and 54, are the same
    /// two that ParseLiteral routes here.
    /// </summary>
    private ExpressionParser.BooleanResult ParseBoolean()
    {
        ExpressionParser.BooleanResult booleanResult_1 = new ExpressionParser.BooleanResult();
        booleanResult_1.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode node_1 = null;
        int int32_1;
        IRankedItem token_1 = null;
        IRankedItem token_2 = null;
        INode node_2 = null;
        INode node_3 = null;
        try
        {
            int32_1 = 2;
            // 156 selects alternative 1 (flag true) and 54 selects alternative 2 (flag false); the
            // initial 2 is always overwritten or abandoned by the throw.
            switch (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1))
            {
                case 156:
                    int32_1 = 1;
                    break;
                case 54:
                    int32_1 = 2;
                    break;
                default:
                    // Any other kind raises DescribedItem2 with 4 as its second argument, before
                    // any node is created.
                    throw new DescribedItem2(string.Empty, 4, 0, innerNode);
            }
            switch (int32_1)
            {
                case 1:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    token_1 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 156, TokenKind018);
                    node_2 = gwan.CreateNodeFromToken(token_1);
                    gwan.AppendChild(node_1, node_2);
                    // flag is set only after the token has been consumed, so a failure in
                    // __n26480125a8969983427dba08 leaves it at its default.
                    booleanResult_1.flag = true;
                    break;
                default:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    token_2 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 54, FalseKind);
                    node_3 = gwan.CreateNodeFromToken(token_2);
                    gwan.AppendChild(node_1, node_3);
                    // The default branch covers only kind 54, since 156 is the only other kind
                    // that gets past the first switch.
                    booleanResult_1.flag = false;
                    break;
            }
            booleanResult_1.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            booleanResult_1.SetFormat(gwan.UnwrapNode(node_1));
            gwan.SetAttribute(booleanResult_1.GetFormat(), (IRankedItem)booleanResult_1.GetPrimaryValue(), (IRankedItem)booleanResult_1.GetSecondaryValue());
        }
        catch (ResolutionException exception_1)
        {
            __n818ded93a1d9589ccb44e978(exception_1);
            __n1633cf00fcca09e111911360(innerNode, exception_1);
            booleanResult_1.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)booleanResult_1.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), exception_1));
        }
        return booleanResult_1;
    }
    
    /// <summary>
    /// Reads one numeric token in decimal, octal or hex form and stores its value as a double in
    /// weightValue.
    /// </summary>
    private ExpressionParser.InitializerNode ParseNumber()
    {
        ExpressionParser.InitializerNode initializerNode_1 = new ExpressionParser.InitializerNode();
        initializerNode_1.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode node_1 = null;
        int int32_1;
        IRankedItem token_1 = null;
        IRankedItem token_2 = null;
        IRankedItem token_3 = null;
        INode node_2 = null;
        INode node_3 = null;
        INode node_4 = null;
        try
        {
            int32_1 = 3;
            // 36 selects the decimal branch, 112 the octal branch and 68 the hex branch; any other
            // kind throws before a node is made.
            switch (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1))
            {
                case 36:
                    int32_1 = 1;
                    break;
                case 112:
                    int32_1 = 2;
                    break;
                case 68:
                    int32_1 = 3;
                    break;
                default:
                    // DescribedItem2 here carries 5 as its second argument, so this rule's failure
                    // can be told apart from those of its callers.
                    throw new DescribedItem2(string.Empty, 5, 0, innerNode);
            }
            switch (int32_1)
            {
                case 1:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    token_1 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 36, DecimalKind);
                    node_2 = gwan.CreateNodeFromToken(token_1);
                    gwan.AppendChild(node_1, node_2);
                    // NumberStyles.Float accepts a sign, a decimal point and an exponent but no
                    // group separators, read with the numberFormat field: "1.5e3" gives 1500.
                    initializerNode_1.weightValue = double.Parse(token_1.GetLabel(), System.Globalization.NumberStyles.Float, numberFormat);
                    break;
                case 2:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    token_2 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 112, OctalKind);
                    node_3 = gwan.CreateNodeFromToken(token_2);
                    gwan.AppendChild(node_1, node_3);
                    // Convert.ToInt64 with base 8 reads "17" as 15; a FormatException or
                    // OverflowException from it is a system type, not a ResolutionException, so it
                    // passes through the catch below.
                    initializerNode_1.weightValue = System.Convert.ToInt64(token_2.GetLabel(), 8);
                    break;
                default:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    token_3 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 68, HexKind);
                    node_4 = gwan.CreateNodeFromToken(token_3);
                    gwan.AppendChild(node_1, node_4);
                    // Base 16 reads "ff" as 255 and treats a full 16-digit value as two's
                    // complement, so "ffffffffffffffff" becomes -1; the long is widened to double,
                    // which rounds values above 2^53.
                    initializerNode_1.weightValue = System.Convert.ToInt64(token_3.GetLabel(), 16);
                    break;
            }
            // The end value is read only after the number has been converted, so a conversion that
            // throws a system exception leaves the span and format unset.
            initializerNode_1.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            initializerNode_1.SetFormat(gwan.UnwrapNode(node_1));
            gwan.SetAttribute(initializerNode_1.GetFormat(), (IRankedItem)initializerNode_1.GetPrimaryValue(), (IRankedItem)initializerNode_1.GetSecondaryValue());
        }
        catch (ResolutionException exception_1)
        {
            __n818ded93a1d9589ccb44e978(exception_1);
            __n1633cf00fcca09e111911360(innerNode, exception_1);
            initializerNode_1.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)initializerNode_1.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), exception_1));
        }
        return initializerNode_1;
    }
    
    /// <summary>
    /// Chooses among six primary forms from the kind at offset 1 and stores the resulting value in
    /// nameSource; literal, list and chain forms are delegated to nested rules.
    /// </summary>
    private ExpressionParser.MarginSlot ParsePrimary()
    {
        ExpressionParser.MarginSlot marginSlot_1 = new ExpressionParser.MarginSlot();
        marginSlot_1.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode node_1 = null;
        int int32_1;
        int int32_2;
        ExpressionParser.LiteralResult literalResult_1 = null;
        ExpressionParser.HintSlot hintSlot_1 = null;
        ExpressionParser.CallResult callResult_1 = null;
        IRankedItem token_1 = null;
        IRankedItem token_2 = null;
        ExpressionParser.ExpressionNode expressionNode_1 = null;
        IRankedItem token_3 = null;
        IRankedItem token_4 = null;
        INode node_2 = null;
        INode node_3 = null;
        INode node_4 = null;
        INode node_5 = null;
        try
        {
            int32_2 = 6;
            int32_1 = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
            // The eight kinds sent to alternative 3 are exactly the eight that ParseLiteral's
            // first switch accepts, so ParseLiteral's own throw is not hit for a kind routed from
            // here.
            switch (int32_1)
            {
                case 36:
                case 54:
                case 68:
                case 108:
                case 112:
                case 129:
                case 145:
                case 156:
                    // 152 goes to 1, 69 to 2, 86 to 4 (the kind ParseList consumes first), 85 to 5
                    // and 91 to 6; any other kind throws DescribedItem2 with 6.
                    int32_2 = 3;
                    break;
                case 152:
                    int32_2 = 1;
                    break;
                case 69:
                    int32_2 = 2;
                    break;
                case 86:
                    int32_2 = 4;
                    break;
                case 85:
                    int32_2 = 5;
                    break;
                case 91:
                    int32_2 = 6;
                    break;
                default:
                    throw new DescribedItem2(string.Empty, 6, 0, innerNode);
            }
            switch (int32_2)
            {
                case 1:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    token_1 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 152, ThisKind);
                    node_2 = gwan.CreateNodeFromToken(token_1);
                    gwan.AppendChild(node_1, node_2);
                    marginSlot_1.nameSource = new NamedItem4(token_1.GetLabel());
                    break;
                case 2:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    token_2 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 69, OpenParenKind);
                    node_3 = gwan.CreateNodeFromToken(token_2);
                    gwan.AppendChild(node_1, node_3);
                    marginSlot_1.nameSource = new NamedItem4(token_2.GetLabel());
                    break;
                case 3:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    // The literal's loopTarget becomes this rule's nameSource unchanged, so a
                    // literal primary carries the same value object the literal built.
                    apgn(LiteralRuleKind);
                    literalResult_1 = ParseLiteral();
                    apgh.LastIndex--;
                    gwan.AppendChild(node_1, literalResult_1.GetFormat());
                    marginSlot_1.nameSource = literalResult_1.loopTarget;
                    break;
                case 4:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    apgn(ListRuleKind);
                    hintSlot_1 = ParseList();
                    apgh.LastIndex--;
                    gwan.AppendChild(node_1, hintSlot_1.GetFormat());
                    marginSlot_1.nameSource = hintSlot_1.bufferSource;
                    break;
                case 5:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    apgn(ChainRuleKind);
                    // Kind 85 is routed to ParsePropertyBody, and its sourceUrl becomes
                    // nameSource.
                    callResult_1 = ParsePropertyBody();
                    apgh.LastIndex--;
                    gwan.AppendChild(node_1, callResult_1.GetFormat());
                    marginSlot_1.nameSource = callResult_1.sourceUrl;
                    break;
                default:
                    node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
                    // The bracketed form takes 91, then the nested expression list, then 131 with
                    // CloseKind, appending all three to node_1 in that order.
                    token_3 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 91, OpenBracketKind);
                    node_4 = gwan.CreateNodeFromToken(token_3);
                    gwan.AppendChild(node_1, node_4);
                    apgn(ArgumentRuleKind);
                    expressionNode_1 = ParseExpressionList();
                    apgh.LastIndex--;
                    gwan.AppendChild(node_1, expressionNode_1.GetFormat());
                    // If 131 does not follow the list, the exception from
                    // __n26480125a8969983427dba08 skips the nameSource and gwap assignments below.
                    token_4 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 131, CloseKind);
                    node_5 = gwan.CreateNodeFromToken(token_4);
                    gwan.AppendChild(node_1, node_5);
                    marginSlot_1.nameSource = expressionNode_1.nameSource;
                    // gwap is written only on this bracketed path, and records whether the list's
                    // value is a ParentNode2; every other alternative leaves it as it was.
                    gwap = expressionNode_1.nameSource is ParentNode2;
                    break;
            }
            // The span covers from the first token of the chosen form to the last consumed one,
            // such as the closing 131 of the bracketed form.
            marginSlot_1.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            marginSlot_1.SetFormat(gwan.UnwrapNode(node_1));
            gwan.SetAttribute(marginSlot_1.GetFormat(), (IRankedItem)marginSlot_1.GetPrimaryValue(), (IRankedItem)marginSlot_1.GetSecondaryValue());
        }
        catch (ResolutionException exception_1)
        {
            __n818ded93a1d9589ccb44e978(exception_1);
            __n1633cf00fcca09e111911360(innerNode, exception_1);
            marginSlot_1.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)marginSlot_1.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), exception_1));
        }
        return marginSlot_1;
    }
    
    /// <summary>
    /// Reads a list that opens with kind 86 and closes with 126, with items separated by 28, and
    /// collects each item's identifierTarget into bufferSource.
    /// </summary>
    private ExpressionParser.HintSlot ParseList()
    {
        ExpressionParser.HintSlot hintSlot_1 = new ExpressionParser.HintSlot();
        hintSlot_1.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode node_1 = null;
        int int32_1;
        int int32_2;
        ExpressionParser.ArgumentResult argumentResult_1 = null;
        IRankedItem token_1 = null;
        IRankedItem token_2 = null;
        IRankedItem token_3 = null;
        ExpressionParser.ArgumentResult argumentResult_2 = null;
        INode node_2 = null;
        INode node_3 = null;
        INode node_4 = null;
        // bufferSource is created before the try, so a result from the error path still has a list
        // holding whatever items were added before the failure.
        hintSlot_1.bufferSource = new ItemListState();
        try
        {
            node_1 = gwan.__nef1150d59ecea0ae25ab4adc();
            // The opening 86 is taken without a check here; ParsePrimary only calls this rule when
            // the kind at offset 1 is 86.
            token_1 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 86, ListStartKind);
            node_2 = gwan.CreateNodeFromToken(token_1);
            gwan.AppendChild(node_1, node_2);
            int32_2 = 2;
            int32_1 = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
            // Alternative 1 means at least one item is present; any kind in this list starts an
            // item, and every other kind except 126 leads straight to the closing token.
            switch (int32_1)
            {
                case 5:
                case 28:
                case 33:
                case 36:
                case 38:
                case 54:
                case 62:
                case 68:
                case 69:
                case 77:
                case 81:
                case 85:
                case 86:
                case 91:
                case 105:
                case 106:
                case 108:
                case 112:
                case 129:
                case 145:
                case 146:
                case 152:
                case 156:
                case 158:
                case 162:
                    int32_2 = 1;
                    break;
                default:
                    if (int32_1 == 126)
                    {
                        // The branch below inspects the token at offset 2, so a list whose next
                        // token is 126 opens an item only when offset 2 is 28 or 126.
                        int int32_3 = innerNode.__ne0ac0facaf7ba6b9eff0ec27(2);
                        if (int32_3 == 28 || int32_3 == 126)
                        {
                            int32_2 = 1;
                        }
                    }
                    break;
            }
            // For 86 then 126 with offset 2 neither 28 nor 126, int32_2 stays 2 and no item rule
            // runs, giving an empty list.
            if (int32_2 == 1)
            {
                apgn(ItemRuleKind);
                argumentResult_1 = ParseValueDeclaration();
                apgh.LastIndex--;
                gwan.AppendChild(node_1, argumentResult_1.GetFormat());
                // Items whose identifierTarget is null are skipped, so the list can hold fewer
                // entries than the number of items parsed.
                if (argumentResult_1.identifierTarget != null)
                {
                    hintSlot_1.bufferSource.GetItems().Add(argumentResult_1.identifierTarget);
                }
                // Each pass checks for 28 and stops on anything else; the sequence 86, item, 28,
                // item, 126 makes two passes through the item rule, the second inside this loop.
                while (true)
                {
                    int32_2 = 2;
                    if (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 28)
                    {
                        int32_2 = 1;
                    }
                    if (int32_2 != 1)
                    {
                        break;
                    }
                    // After a comma an item rule always runs, so the comma is never followed
                    // directly by the closing check without a call to ParseValueDeclaration.
                    token_2 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 28, CommaKind);
                    node_3 = gwan.CreateNodeFromToken(token_2);
                    gwan.AppendChild(node_1, node_3);
                    apgn(CommaItemRuleKind);
                    argumentResult_2 = ParseValueDeclaration();
                    apgh.LastIndex--;
                    gwan.AppendChild(node_1, argumentResult_2.GetFormat());
                    if (argumentResult_2.identifierTarget != null)
                    {
                        hintSlot_1.bufferSource.GetItems().Add(argumentResult_2.identifierTarget);
                    }
                }
            }
            // The closing token is expected with kind 126 and gwde whether or not items were read,
            // so both empty and filled lists end here.
            token_3 = (IRankedItem)__n26480125a8969983427dba08(innerNode, 126, gwde);
            node_4 = gwan.CreateNodeFromToken(token_3);
            gwan.AppendChild(node_1, node_4);
            hintSlot_1.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            hintSlot_1.SetFormat(gwan.UnwrapNode(node_1));
            gwan.SetAttribute(hintSlot_1.GetFormat(), (IRankedItem)hintSlot_1.GetPrimaryValue(), (IRankedItem)hintSlot_1.GetSecondaryValue());
        }
        catch (ResolutionException exception_1)
        {
            __n818ded93a1d9589ccb44e978(exception_1);
            __n1633cf00fcca09e111911360(innerNode, exception_1);
            // On failure the format is replaced, but bufferSource keeps the items added so far,
            // and the caller ParsePrimary still copies it into nameSource.
            hintSlot_1.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)hintSlot_1.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), exception_1));
        }
        return hintSlot_1;
    }
}
