/*
 * Handles lines that begin with \item; CanParse tests that prefix and Load registers the handler
 * under it. ParseCore removes the prefix, takes square-bracket options from the rest through
 * Source, and passes two widths derived from LabelWidths and LevelIndents at the current depth to
 * Resolver. Items with options or of DESCRIPTION kind go through a bold-styled pass over those
 * options. Otherwise a Resolver result may be wrapped and returned. Otherwise the trimmed text is
 * stored with SetCurrentName and null is returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ListTagHandler : ParserBase2
{
    private static float[] LevelIndents;
    private static float[] LabelWidths;

    public override bool CanParse(string line)
    {
        return line.StartsWith("\\item");
    }

    public override CommandResult ParseCore(string line0)
    {
        // "\\item" is five characters long. text is passed by ref, so the options call can change
        // it before SetCurrentName uses it.
        var text = line0.Substring(5);
        var options = Source.__na2ac1703ff47798cdf3dcf89(ref text, TextUtils.BracketPair.SquareBrackets);

        if (!Resolver.__n303321ae4ce0a7b3ad47dd72().__nc39a318715d94e939a42a99f())
            Resolver.__n33a99d432c386ccd1de51c26(true);

        var listStyle = Resolver.__nc1e13fc4775a1005ba77a6d9();

        if (listStyle == null)
            throw new System.ArgumentException("THIS LINK IT STUPID");

        float length = Resolver.__n13d12ab34cb0fec4af66d445();

        var depth = Resolver.__nd305ffcc1aa8bff94586c3e7();

        float i = TextUtils.GetValueClamped(LabelWidths, depth - 1);

        // For item number 0 the first value is length minus i, floored at 0, with float.MinValue
        // counted as 0: length 30 and i 12 give 18. Later items use the LevelIndents entry minus
        // i. In both cases i is passed second.
        if (listStyle.GetItemNumber() == 0) {
            Resolver.__ne5db13112cfe73fed0d5ef95(Math.Max((length.Equals(float.MinValue) ? 0 : length) - i, 0));
            Resolver.__ne5db13112cfe73fed0d5ef95(i);
        }
        else {
            Resolver.__ne5db13112cfe73fed0d5ef95(TextUtils.GetValueClamped(LevelIndents, depth - 1) - i);
            Resolver.__ne5db13112cfe73fed0d5ef95(i);
        }

        var listType = Resolver.__n81bfb6d6cea7c5d2b2ba4b4d();

        // Only kinds other than ITEMIZE, ENUMERATE and DESCRIPTION are rejected, with the kind
        // named in the message.
        switch (listType) {
            case ListItem.ListItemKind.ITEMIZE:
                break;

            case ListItem.ListItemKind.ENUMERATE:
                break;

            case ListItem.ListItemKind.DESCRIPTION:
                break;
            default:
                throw new System.ArgumentException("Unknown list style type " + listType + ".");
        }

        CommandResult result = null;

        // The two style values are saved, FontStyle.Bold is passed to both Resolver calls, and the
        // Source call runs. The saved values are passed back only after it, so bold covers just
        // that call.
        if (options.Count > 0 || listType == ListItem.ListItemKind.DESCRIPTION) {
            options.Add("ѹӔՏ");

            Resolver.__nb69a40253148e52eba564d5f(null);
            var previousStyle = Resolver.__n0f6890b5a1b8d93cbe64c658();
            var previousBaseStyle = Resolver.__nf3100e8dddf09808cc7f49a6();
            Resolver.__nb303152c72141c9d3f78b1f5(FontStyle.Bold, true);
            Resolver.__n6d29b0001012655fcefcb804(FontStyle.Bold);
            Source.__n0dabf2e0f261946bc13f5eae(options);
            Resolver.__nb303152c72141c9d3f78b1f5(previousStyle, true);
            Resolver.__n6d29b0001012655fcefcb804(previousBaseStyle);

            if (!Resolver.__n303321ae4ce0a7b3ad47dd72().__nc39a318715d94e939a42a99f())
                result = Resolver.__nb69a40253148e52eba564d5f(Resolver.__n303321ae4ce0a7b3ad47dd72().binf());
        }
        else {
            result = Resolver.__nb69a40253148e52eba564d5f(null);
        }

        if (null != result) {
            var items = TextUtils.WrapInList(result);

            Resolver.__n303321ae4ce0a7b3ad47dd72().bimq(false);

            // The first branch always added an entry to options, so only items that took the else
            // branch can return here.
            if (options.Count == 0) {
                Resolver.__nd42a3a4ab661ec40fed68af4(items);

                if (items.Count > 0) {
                    return ElementFactory7.WrapInContainer(result);
                }
            }
        }

        this.SetCurrentName(TextUtils.TrimBeforeSuffix(text));

        return null;
    }

    internal override void Load(Dictionary<string, ParserBase2> i)
    {
        // Dictionary.Add throws ArgumentException if "\\item" is already registered.
        i.Add("\\item", this);
    }
}
