/*
 * Turns positions in a content stream into operator objects. ReadOperator seeks the reader to a
 * stored offset, collects operand values until none remain, then reads the operator token and
 * builds the matching operator through the indexer. A static set of known operator names, filled
 * once when the type is first used, lets a token made of several names run together be split back
 * into separate operators. The reader and offset list must be supplied through SetReader and
 * SetOffsets before ReadOperator is called; the content source is only stored and handed back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class ContentOperatorParser
{
    private DocumentContext contentSource;
    /// <summary>
    /// Shared by every instance and filled once by the static constructor; being a HashSet, it
    /// keeps a name registered twice only once.
    /// </summary>
    private static readonly HashSet<string> knownOperators;
    /// <summary>
    /// Must be set before ReadOperator runs, which uses it without a null check.
    /// </summary>
    private IStreamReader2 reader;
    /// <summary>
    /// Stream positions, one per operator; ReadOperator picks one by its index argument, so an
    /// index outside the list throws from the List indexer.
    /// </summary>
    private List<long> offsets = new List<long>();

    static ContentOperatorParser()
    {
        knownOperators = new HashSet<string>();
        // Runs after the set has been created, so AddKnownOperator has a collection to add to.
        RegisterKnownOperators();
    }

    /// <summary>
    /// Sets nothing, so reader starts null and offsets empty until the setters are called.
    /// </summary>
    public ContentOperatorParser()
    {
    }

    public static bool IsKnownOperator(string name)
    {
        // A null name is reported as unknown instead of being looked up.
        if (name == null)
        {
            return false;
        }
        return knownOperators.Contains(name);
    }

    public static bool TryGetText(StringBuilder builder, out string text)
    {
        // text receives whatever ReadSignature returned even when the result is false, so a false
        // return can come with either null or an empty string in text.
        text = SignatureTokenReader.ReadSignature(builder);
        return !string.IsNullOrEmpty(text);
    }

    private static void AddKnownOperator(string name)
    {
        knownOperators.Add(name);
    }

    /// <summary>
    /// Every access creates a new operator object; nothing is cached, so two reads of the same name
    /// give distinct instances.
    /// </summary>
    public IContentWriter2 this[string name]
    {
        get
        {
            return CreateOperator(name);
        }
    }

    private IContentWriter2 CreateOperator(string name)
    {
        if (name != null)
        {
            // Dispatch goes first on length, then on one character, so only the few candidates
            // sharing that character are compared in full; a name that matches none of them falls
            // through to the ArgumentException at the end.
            switch (name.Length)
            {
                case 1:
                    // One-character names are matched directly on that single character.
                    switch (name[0])
                    {
                        case '"': return new SpacedTextOperator();
                        case '\'': return new kah();
                        case 'B': return new FillStrokeState();
                        case 'F': return new bth();
                        case 'G': return new rsq();
                        case 'J': return new LineCapState();
                        case 'K': return new CmykStrokeWriter();
                        case 'M': return new MiterLimitOperator();
                        case 'Q': return new GRestoreOperation();
                        case 'S': return new dqd();
                        case 'W': return new ClipOperatorFactory();
                        case 'b': return new ClosePathFillStrokeCommand();
                        case 'c': return new CurveCommand2();
                        case 'd': return new DashPattern();
                        case 'f': return new FillOperatorFactory();
                        case 'g': return new GrayFillColorOperator();
                        case 'h': return new ClosePathOperatorHandler();
                        case 'i': return new SetFlatCommand();
                        case 'j': return new LineJoinOperand();
                        case 'k': return new CmykColorOperator();
                        case 'l': return new LineToOperator();
                        case 'm': return new MoveToPoint();
                        case 'n': return new PathOperatorFactory();
                        case 'q': return new SaveStateOperatorHandler();
                        case 's': return new ClosePathStrokeCommand();
                        case 'v': return new BezierCurveOperator();
                        case 'w': return new LineWidthOperator();
                        case 'y': return new CurveVOperator();
                    }
                    break;
                case 2:
                    // Two-character names branch on their second character, and each branch
                    // compares the whole name with its candidates because several names can share
                    // that character.
                    switch (name[1])
                    {
                        case '*':
                            if (name == StringDecoder2.GetString(1580207020)) return new ClipOperatorFactory2();
                            if (name == StringDecoder2.GetString(1580232429)) return new ClosePathFillStrokeFactory();
                            if (name == StringDecoder2.GetString(1580232410)) return new EoFillStrokeHandler();
                            if (name == StringDecoder2.GetString(1580207276)) return new EoFillOperator();
                            if (name == StringDecoder2.GetString(1580230965)) return new MoveToNextLineMapper();
                            break;
                        case '0':
                            // Names whose second character is a digit have a single candidate
                            // each.
                            if (name == StringDecoder2.GetString(1581179077)) return new CharWidthOperator();
                            break;
                        case '1':
                            if (name == StringDecoder2.GetString(1581178930)) return new CharWidthBoundingBoxOperator();
                            break;
                        case 'C':
                            if (name == StringDecoder2.GetString(1581197187)) return new ColorStrokeOperator();
                            break;
                        case 'D':
                            if (name == StringDecoder2.GetString(1580231791)) return new InlineImageOperator();
                            if (name == StringDecoder2.GetString(1580449300)) return new TextPositionOperator();
                            break;
                        case 'G':
                            if (name == StringDecoder2.GetString(1580245669)) return new RgbStrokeOperatorProvider();
                            break;
                        case 'I':
                            if (name == StringDecoder2.GetString(1580231447)) return new InlineImageOperatorFactory();
                            if (name == StringDecoder2.GetString(1581179002)) return new InlineImage();
                            break;
                        case 'J':
                            if (name == StringDecoder2.GetString(1580250135)) return new GlyphPositionOperator();
                            break;
                        case 'L':
                            if (name == StringDecoder2.GetString(1581178912)) return new TextLeadingOperator();
                            break;
                        case 'P':
                            if (name == StringDecoder2.GetString(1581218495)) return new NamedOperator();
                            if (name == StringDecoder2.GetString(1581178893)) return new TextOperation();
                            break;
                        case 'S':
                            if (name == StringDecoder2.GetString(1580271814)) return new StrokeColorSpaceCommand();
                            break;
                        case 'T':
                            if (name == StringDecoder2.GetString(1580250140)) return new BeginTextCommand();
                            if (name == StringDecoder2.GetString(1580271668)) return new TextEndOperatorFactory();
                            break;
                        case 'X':
                            if (name == StringDecoder2.GetString(1580231561)) return new CompatibilityBeginFactory();
                            if (name == StringDecoder2.GetString(1580396475)) return new OperatorFactory();
                            break;
                        case 'c':
                            if (name == StringDecoder2.GetString(1580608964)) return new raz();
                            if (name == StringDecoder2.GetString(1581178984)) return new CharacterSpacingOperator();
                            break;
                        case 'd':
                            if (name == StringDecoder2.GetString(1580727784)) return new TextOffsetOperation();
                            break;
                        case 'e':
                            if (name == StringDecoder2.GetString(1581178884)) return new RectangleOperation();
                            break;
                        case 'f':
                            if (name == StringDecoder2.GetString(1581178921)) return new FontSelector();
                            break;
                        case 'g':
                            if (name == StringDecoder2.GetString(1580245650)) return new RgbColorPainter();
                            break;
                        case 'h':
                            if (name == StringDecoder2.GetString(1580630519)) return new ShadingFillOperation();
                            break;
                        case 'i':
                            if (name == StringDecoder2.GetString(1581178979)) return new RenderingIntentOperator();
                            break;
                        case 'j':
                            if (name == StringDecoder2.GetString(1581178911)) return new TextPainter2();
                            break;
                        case 'm':
                            if (name == StringDecoder2.GetString(1580723026)) return new ConcatMatrixCommand();
                            if (name == StringDecoder2.GetString(1580250312)) return new TextMatrixOperator();
                            break;
                        case 'o':
                            if (name == StringDecoder2.GetString(1581208801)) return new XObjectImageOperator();
                            break;
                        case 'r':
                            if (name == StringDecoder2.GetString(1580727779)) return new TextRenderingState();
                            break;
                        case 's':
                            if (name == StringDecoder2.GetString(1580719262)) return new SetColorSpaceOperator();
                            if (name == StringDecoder2.GetString(1581159429)) return new ExtGStateOperator();
                            if (name == StringDecoder2.GetString(1581178961)) return new TextRiseOperator();
                            break;
                        case 'w':
                            if (name == StringDecoder2.GetString(1581178939)) return new WordSpacingOperator();
                            break;
                        case 'z':
                            if (name == StringDecoder2.GetString(1581178902)) return new TextScalingOperand();
                            break;
                    }
                    break;
                case 3:
                    // Three-character names branch on their first character instead.
                    switch (name[0])
                    {
                        case 'B':
                            if (name == StringDecoder2.GetString(1581179100)) return new MarkedContentTag();
                            if (name == StringDecoder2.GetString(1581179094)) return new MarkedContentBlock();
                            break;
                        case 'E':
                            if (name == StringDecoder2.GetString(1581179112)) return new MarkedContentFactory();
                            break;
                        case 'S':
                            if (name == StringDecoder2.GetString(1580246405)) return new ColorStrokeHandler();
                            break;
                        case 's':
                            if (name == StringDecoder2.GetString(1580652964)) return new SetAdvancedColorOperatorFactory();
                            break;
                    }
                    break;
            }
        }
        // Reached for null, for unmatched names, and for any name longer than three characters.
        throw new ArgumentException(StringDecoder2.GetString(1581179106));
    }

    private static void RegisterKnownOperators()
    {
        // Registration order does not matter to the set; membership is all that IsKnownOperator
        // checks.
        AddKnownOperator(StringResources.StringResource01);
        AddKnownOperator(StringResources.egua);
        AddKnownOperator(StringResources.egul);
        AddKnownOperator(StringResources.egum);
        AddKnownOperator(StringResources.StringResource07);
        AddKnownOperator(StringResources.egug);
        AddKnownOperator(StringResources.egub);
        AddKnownOperator(StringResources.eguc);
        AddKnownOperator(StringResources.egud);
        AddKnownOperator(StringResources.egue);
        AddKnownOperator(StringResources.StringResource11);
        AddKnownOperator(StringResources.StringResource12);
        AddKnownOperator(StringResources.StringResource09);
        AddKnownOperator(StringResources.StringResource10);
        AddKnownOperator(StringResources.egun);
        AddKnownOperator(StringResources.StringResource16);
        AddKnownOperator(StringResources.egup);
        AddKnownOperator(StringResources.StringResource25);
        AddKnownOperator(StringResources.StringResource24);
        AddKnownOperator(StringResources.eguy);
        AddKnownOperator(StringResources.egus);
        AddKnownOperator(StringResources.StringResource22);
        AddKnownOperator(StringResources.StringResource18);
        AddKnownOperator(StringResources.egut);
        AddKnownOperator(StringResources.StringResource27);
        AddKnownOperator(StringResources.StringResource23);
        AddKnownOperator(StringResources.egur);
        AddKnownOperator(StringResources.StringResource30);
        AddKnownOperator(StringResources.StringResource28);
        AddKnownOperator(StringResources.StringResource29);
        AddKnownOperator(StringResources.egve);
        AddKnownOperator(StringResources.StringResource31);
        AddKnownOperator(StringResources.StringResource33);
        AddKnownOperator(StringResources.StringResource35);
        AddKnownOperator(StringResources.StringResource34);
        AddKnownOperator(StringResources.StringResource36);
        AddKnownOperator(StringResources.StringResource41);
        AddKnownOperator(StringResources.StringResource42);
        AddKnownOperator(StringResources.StringResource40);
        AddKnownOperator(StringResources.StringResource38);
        AddKnownOperator(StringResources.StringResource39);
        AddKnownOperator(StringResources.StringResource37);
        AddKnownOperator(StringResources.StringResource51);
        AddKnownOperator(StringResources.StringResource43);
        AddKnownOperator(StringResources.StringResource45);
        AddKnownOperator(StringResources.StringResource50);
        AddKnownOperator(StringResources.StringResource44);
        AddKnownOperator(StringResources.StringResource46);
        AddKnownOperator(StringResources.StringResource47);
        AddKnownOperator(StringResources.StringResource49);
        AddKnownOperator(StringResources.StringResource48);
        AddKnownOperator(StringResources.StringResource52);
        AddKnownOperator(StringResources.StringResource53);
        AddKnownOperator(StringResources.StringResource54);
        AddKnownOperator(StringResources.StringResource55);
        AddKnownOperator(StringResources.StringResource57);
        AddKnownOperator(StringResources.StringResource58);
        AddKnownOperator(StringResources.StringResource56);
        AddKnownOperator(StringResources.StringResource59);
        AddKnownOperator(StringResources.StringResource61);
        AddKnownOperator(StringResources.StringResource60);
        AddKnownOperator(StringResources.StringResource62);
        AddKnownOperator(StringResources.StringResource63);
        AddKnownOperator(StringResources.StringResource64);
        AddKnownOperator(StringResources.StringResource70);
        AddKnownOperator(StringResources.StringResource65);
        AddKnownOperator(StringResources.StringResource66);
        AddKnownOperator(StringResources.StringResource67);
        AddKnownOperator(StringResources.StringResource68);
        AddKnownOperator(StringResources.StringResource69);
        AddKnownOperator(StringResources.StringResource71);
        AddKnownOperator(StringResources.StringResource72);
        AddKnownOperator(StringResources.StringResource73);
    }

    /// <summary>
    /// Reads the operator stored at position index and returns it wrapped with that index, or null
    /// when no operator could be built from the token found there.
    /// </summary>
    public DraneZo.Operator ReadOperator(int index)
    {
        List<PdfValue> operands = new List<PdfValue>();
        reader.Seek(offsets[index], SeekOrigin.Begin);
        reader.Reset();

        PdfValue? operand;
        // Operands come before their operator; the loop ends when the value reader returns null,
        // and the token read next is treated as the operator.
        while ((operand = ValueWriter5.Default.__na7b0f58a26544f0ffba678ee(reader)).HasValue)
        {
            operands.Add(operand.Value);
            reader.Reset();
        }

        bool isOperator;
        // When isOperator is false, the token is not dispatched whole; the branch below instead
        // tries to split it into known operator names.
        string token = reader.ReadLine(out isOperator);
        DraneZo.Operator result = null;
        IContentWriter2 contentOperator = null;
        if (isOperator)
        {
            // A token flagged as an operator that CreateOperator does not recognise throws
            // ArgumentException here rather than giving a null result.
            contentOperator = this[token];
            contentOperator.SetOperators(operands.ToArray());
        }
        else if (token != string.Empty && !reader.EndOfStream())
        {
            // This branch runs only for a non-empty token while the stream has not ended;
            // otherwise no operator is built and the method returns null.
            string pending = string.Empty;
            for (int i = 0; i < token.Length; i++)
            {
                // Characters are appended one at a time, and a prefix is accepted as soon as it is
                // a known name unless one or two more characters would make a longer known name.
                // For example, if the set held x and xy, the token xyz first gives x, rejected
                // because xy is known. It then gives xy, accepted, and finally z, which must
                // itself be known.
                pending = string.Concat(pending, token[i].ToString());
                if (IsKnownOperator(pending) && !HasLongerOperator(token, i + 1, pending))
                {
                    contentOperator = this[pending];
                    contentOperator.SetOperators(operands.ToArray());
                    // Only the first operator split off receives the operands; the list is
                    // cleared, so later ones get an empty array.
                    operands.Clear();
                    pending = string.Empty;
                }
            }
            // Leftover characters that never formed a known name make the whole token invalid.
            if (pending != string.Empty)
            {
                throw new ParseException(StringDecoder2.GetString(1581179265));
            }
        }

        if (contentOperator != null)
        {
            // When several operators were split from one token, contentOperator holds the last one
            // built, and that is what gets wrapped with index.
            result = DraneZo.Operator.hjkz(index, contentOperator);
            result.hjkr = null;
        }
        return result;
    }

    /// <summary>
    /// Looks ahead at most two characters from next, appending them one by one to a local copy of
    /// prefix and reporting whether any extension is a known name. Strings are immutable, so the
    /// caller's value is untouched. With next 1 on a four-character token only characters 1 and 2
    /// are tried; near the end of the token fewer are tried.
    /// </summary>
    private static bool HasLongerOperator(string token, int next, string prefix)
    {
        for (int i = next; i < token.Length && i < next + 2; i++)
        {
            prefix += token[i].ToString();
            if (IsKnownOperator(prefix))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Hands back the same reader that ReadOperator moves, so after a read its position is wherever
    /// the last token ended.
    /// </summary>
    public IStreamReader2 GetReader()
    {
        return reader;
    }

    /// <summary>
    /// Replacing the reader does not adjust offsets; they are taken as positions in whichever
    /// reader is set.
    /// </summary>
    public void SetReader(IStreamReader2 reader)
    {
        this.reader = reader;
    }

    /// <summary>
    /// Returns the live list, not a copy, so changes made by the caller affect later ReadOperator
    /// calls.
    /// </summary>
    public List<long> GetOffsets()
    {
        return offsets;
    }

    /// <summary>
    /// Replaces the list outright, with no check that it matches the reader.
    /// </summary>
    public void SetOffsets(List<long> offsets)
    {
        this.offsets = offsets;
    }

    /// <summary>
    /// Stored and returned only; nothing in this class reads it.
    /// </summary>
    public DocumentContext GetContentSource()
    {
        return contentSource;
    }

    public void SetContentSource(DocumentContext contentSource)
    {
        this.contentSource = contentSource;
    }
}
