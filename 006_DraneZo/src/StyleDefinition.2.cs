/*
 * Parses a space-separated style text into child binders that are registered on the binding
 * context. The constructor only stores the text and context, and the work happens in the
 * parameterless method. That method may first swap one particular text for a value looked up from
 * the context. It then classifies each token and adds a matching binder to the context's gpog
 * collection.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StyleDefinition : BinderBase {
    public Color lineColor = Color.White;

    public DashStyle dashStyle;

    public bool isEnabled;

    public float lineWidth = 1f;

    public StyleDefinition(string text, BindingContext context) {
        bbrx = text;
        bbrv = context;
        bbsa = false;
        bbsc = false;
    }

    public override void Accept(BindingContext context) {
    }

    public override void __n2b955c3167e993ffaff8f68c() {
        if (bbrx.Equals(StringTable.bjbg(391531780))) {
            bbrx = ConvertHelper.dvwq(bbrv.bnyg,
                StringTable.bjbg(391532919));
        }

        // Tokens are pushed onto a stack and popped, so they are handled last-first: "a b c" is
        // processed as c, b, a. Blank pieces from repeated spaces are skipped, but non-blank
        // pieces are pushed untrimmed.
        Stack stack = new Stack();
        string[] array = BinaryHelpers.cfjp(bbrx, ' ');
        foreach (string text in array) {
            if (text.Trim().Length > 0) {
                stack.Push(text);
            }
        }

        while (stack.Count > 0) {
            string token = stack.Pop() as string;
            // The tests run in order and the first match wins; a token that matches none is
            // dropped. The plain lookup binder and the three keyword binders are added under the
            // same key.
            if (ConvertHelper.dvxx(token)) {
                lhu binder = new lhu(token, bbrv);
                binder.bbry = NameLookup.bwet(StringTable.bjbg(391566502), token).ToString();
                bbrv.gpog.Add(StringTable.bjbg(391566502), binder);
            }
            else if (ElementBase.aqid(token)) {
                NameProvider provider = new NameProvider(token, bbrv);
                provider.__n2b955c3167e993ffaff8f68c();
                bbrv.gpog.Add(StringTable.bjbg(391566829),
                    provider);
            }
            else if (lxv.dawe(token)) {
                gqw parser = new gqw(token, bbrv);
                parser.__n2b955c3167e993ffaff8f68c();
                bbrv.gpog.Add(StringTable.bjbg(391566632),
                    parser);
            }
            else if (token.Equals(StringTable.bjbg(391571017)) ||
                     token.Equals(StringTable.bjbg(391571012)) ||
                     token.Equals(StringTable.bjbg(391571025))) {
                lhu keywordBinder = new lhu(token, bbrv);
                if (token.Equals(StringTable.bjbg(391571017))) {
                    keywordBinder.bbry = StringTable.bjbg(391536520);
                }

                if (token.Equals(StringTable.bjbg(391571012))) {
                    keywordBinder.bbry = StringTable.bjbg(391516909);
                }

                if (token.Equals(StringTable.bjbg(391571025))) {
                    keywordBinder.bbry = StringTable.bjbg(391571053);
                }

                bbrv.gpog.Add(StringTable.bjbg(391566502), keywordBinder);
            }
        }
    }
}
