using System;
using System.Collections.Generic;

/// <summary>
/// Parses two function forms whose direction is a GradientMode, and a URL form, from style tokens.
/// ComputeValue sends tokens of codes 47 and 41 to ReadTyped, which picks a parser by the
/// lower-cased function name. ParseStops walks the tokens with Invert and Floor and builds stops of
/// one or two values separated by code-0 tokens. ParseDirectedStops first reads an optional
/// direction through ReadDirection, then builds stops from TokenSplitter's parts. Both forms need
/// at least two stops; the nested parsers read each stop's first value, its optional second value
/// and the leading angle.
/// </summary>
internal abstract class PdfValueParser : TypeCodeReader
{
    private readonly PdfValueParser.LiteralParser literalParser = new PdfValueParser.LiteralParser();
    private readonly PdfValueParser.ReferenceParser referenceParser = new PdfValueParser.ReferenceParser();
    private readonly PdfValueParser.ContentParser contentParser = new PdfValueParser.ContentParser();

    protected PdfValueParser()
    {
    }

    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        // Code 56 is sent to the engine's Url property and every other code goes to the base
        // reader.
        if (token.GetInt16() == 47 || token.GetInt16() == 41)
        {
            return this.ReadTyped(token, engine);
        }
        if (token.GetInt16() == 56)
        {
            return engine.GetProperty(ValueKind2.Url).ComputeValue(token, engine);
        }
        return base.ComputeValue(token, engine);
    }

    protected override CssValue3 ReadTyped(IMeasurement token, StyleEngine engine)
    {
        // Names are matched without regard to case; an unknown name throws the invalid-value error
        // for the token's code.
        string name = token.GetTitle().ToLowerInvariant();
        if (name == StringDecoder2.GetString(1580381954))
        {
            return ParseDirectedStops(name, token, engine);
        }
        if (name == StringDecoder2.GetString(1580381992))
        {
            return ParseStops(name, token, engine);
        }
        if (name == StringDecoder2.GetString(1580382035))
        {
            return engine.GetProperty(ValueKind2.Url).ComputeValue(token, engine);
        }
        throw CharUtils.InvalidValue(token.GetInt16());
    }

    private CssValue3 ParseStops(string name, IMeasurement token, StyleEngine engine)
    {
        // Invert gives the first token inside the function; an empty argument list throws.
        IMeasurement current = token.Invert();
        if (current == null)
        {
            throw PropertyHandlerBase.CreateString(name);
        }
        List<CssValue3> values = new List<CssValue3>();
        // Each pass reads one stop: a first value, a second value when the next token is not code
        // 0, then a code-0 separator. For example, the tokens A B 0 C 0 D give the stops [A B],
        // [C], [D].
        do
        {
            CssValueList stop = new CssValueList();
            stop.AddItem(literalParser.ComputeValue(current, engine));
            current = current.Floor();
            if (current == null)
            {
                values.Add(stop);
                break;
            }
            if (current.GetInt16() != 0)
            {
                stop.AddItem(referenceParser.ComputeValue(current, engine));
                current = current.Floor();
                if (current == null)
                {
                    values.Add(stop);
                    break;
                }
            }
            // After the optional second value only a separator may follow, so a stop holds at most
            // two values.
            if (current.GetInt16() != 0)
            {
                throw PropertyHandlerBase.CreateString(name);
            }
            values.Add(stop);
            current = current.Floor();
            // A separator followed by nothing throws, so a trailing separator is rejected.
            if (current == null)
            {
                throw PropertyHandlerBase.CreateString(name);
            }
        }
        while (true);
        if (values.Count < 2)
        {
            throw PropertyHandlerBase.CreateString(name);
        }
        return new FunctionValue(name, values.ToArray());
    }

    private CssValue3 ParseDirectedStops(string name, IMeasurement token, StyleEngine engine)
    {
        IMeasurement current = token.Invert();
        if (current == null)
        {
            throw PropertyHandlerBase.CreateString(name);
        }
        List<CssValue3> values = new List<CssValue3>();
        int stopCount = 0;
        CssLength3 angle = null;
        GradientMode? mode = null;
        // The direction, if there is one, is consumed and becomes the first item of the result.
        current = this.ReadDirection(current, engine, out mode, out angle);
        if (mode.HasValue)
        {
            if (mode.Value == GradientMode.Angle)
            {
                values.Add(angle);
            }
            else
            {
                // Corner modes are stored as the text that ModeConverter gives for the mode.
                values.Add(new ColorParser(ModeConverter.ModeToText(mode.Value)));
            }
        }
        else
        {
            // With no direction, a length of 180 in unit type 11 is the default first item;
            // ReadDirection gives the same value for the vertical-false keyword.
            values.Add(new CssLength3(180f, 11));
        }
        // Unlike ParseStops, separators are not checked; TokenSplitter supplies the parts.
        IList<IMeasurement> parts = TokenSplitter.Split(current);
        for (int index = 0; index < parts.Count; index++)
        {
            current = parts[index];
            CssValueList stop = new CssValueList();
            try
            {
                stop.AddItem(literalParser.ComputeValue(current, engine));
            }
            catch (CssException)
            {
                // A part that cannot be read as a first value is skipped and does not count as a
                // stop.
                continue;
            }
            try
            {
                // The next part is tried as a second value: on success index++ consumes it, and on
                // CssException it is left to start the next stop.
                if (index + 1 < parts.Count)
                {
                    current = parts[index + 1];
                    if (current != null)
                    {
                        stop.AddItem(referenceParser.ComputeValue(current, engine));
                        index++;
                    }
                }
            }
            catch (CssException)
            {
            }
            values.Add(stop);
            stopCount++;
        }
        if (stopCount < 2)
        {
            throw PropertyHandlerBase.CreateString(name);
        }
        return new FunctionValue(name, values.ToArray());
    }

    private IMeasurement ReadDirection(IMeasurement token, StyleEngine engine, out GradientMode? mode, out CssLength3 angle)
    {
        mode = null;
        angle = null;
        try
        {
            // A token that reads as an angle takes priority; if the reader throws CssException the
            // token is kept and keyword parsing is tried.
            angle = (CssLength3)contentParser.ComputeValue(token, engine);
            mode = GradientMode.Angle;
            token = token.Floor();
        }
        catch (CssException)
        {
        }
        // Keyword directions arrive as one code-60 token whose label holds space-separated words;
        // words that are not recognised are ignored.
        if (angle == null && token.GetInt16() == 60)
        {
            float? degrees = null;
            bool? horizontal = null;
            bool? vertical = null;
            string[] words = token.GetLabel().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string word in words)
            {
                string keyword = word.ToLowerInvariant();
                if (keyword == StringDecoder2.GetString(1580725851))
                {
                    horizontal = true;
                }
                else if (keyword == StringDecoder2.GetString(1580697898))
                {
                    vertical = true;
                }
                else if (keyword == StringDecoder2.GetString(1580719880))
                {
                    vertical = false;
                }
                else if (keyword == StringDecoder2.GetString(1580719903))
                {
                    horizontal = false;
                }
            }
            // The keyword token is consumed even when no word matched; mode then stays null and
            // the caller uses its default.
            token = token.Floor();
            // When both axes are set, one of four corner modes is chosen; for example horizontal
            // true with vertical false gives BottomLeft.
            if (horizontal.HasValue && vertical.HasValue)
            {
                if (horizontal.Value && vertical.Value)
                {
                    mode = GradientMode.TopLeft;
                }
                else if (!horizontal.Value && vertical.Value)
                {
                    mode = GradientMode.TopRight;
                }
                else if (horizontal.Value && !vertical.Value)
                {
                    mode = GradientMode.BottomLeft;
                }
                else
                {
                    mode = GradientMode.BottomRight;
                }
            }
            else if (horizontal.HasValue)
            {
                // When only one axis is set it becomes an angle in unit 11: horizontal true gives
                // 270 and false 90, vertical true gives 0 and false 180.
                degrees = horizontal.Value ? 270 : 90;
                mode = GradientMode.Angle;
            }
            else if (vertical.HasValue)
            {
                degrees = vertical.Value ? 0 : 180;
                mode = GradientMode.Angle;
            }
            if (degrees.HasValue)
            {
                angle = new CssLength3(degrees.Value, 11);
            }
        }
        // Returns the first token after the direction, or the original token when no direction was
        // read.
        return token;
    }

    private sealed class LiteralParser : NamedColorParser
    {
    }

    private sealed class ReferenceParser : ValueParserBase
    {
    }

    private sealed class ContentParser : TypedValueReader
    {
    }
}
