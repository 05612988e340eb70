/*
 * Models a text-showing array of strings and numeric positions, printed by ToString in the "[...]
 * TJ" form. For parsed operands, InitializeOperator keeps every raw element in textItems, pairs
 * each string with a following number into GlyphPosition entries, and concatenates string contents
 * into Text. The public constructor instead holds GlyphPosition values.
 * __n200a1bd7e3bc710f66a1e72a expands them into textItems and wraps those in a new TextArray.
 * ToString reads textItems whenever it is set and otherwise falls back to GlyphPositions, so its
 * output source changes once __n200a1bd7e3bc710f66a1e72a has run.
 */
namespace DraneZo.Operators
{
    using DraneZo.Text;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using DraneZo.Drawing;

    public class SetGlyphsPositionShowText : TextShowOperator
    {
        /// <summary>
        /// Stays null for an instance built from GlyphPosition values until
        /// __n200a1bd7e3bc710f66a1e72a runs, and ToString picks its branch on that.
        /// </summary>
        internal List<IDomElement> textItems;
        /// <summary>
        /// Set only by InitializeOperator, so it stays null for the public constructor.
        /// </summary>
        private string text;
        private IEnumerable<GlyphPosition> glyphPositions;

        internal SetGlyphsPositionShowText(int inlineImageConditional, TextArray operands)
            : base(inlineImageConditional, (global::PdfObject)operands)
        {
            InitializeOperator(operands);
        }

        /// <summary>
        /// The sequence is stored as given and may be enumerated again on each later call.
        /// </summary>
        public SetGlyphsPositionShowText(IEnumerable<GlyphPosition> glyphPositions)
            : base(-1, (global::PdfObject)null)
        {
            this.glyphPositions = glyphPositions;
        }

        public IEnumerable<GlyphPosition> GlyphPositions
        {
            get
            {
                return glyphPositions;
            }
        }

        public override string Text
        {
            get
            {
                return text;
            }
        }

        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            var arrayStr = new StringBuilder();
            if (textItems != null)
            {
                foreach (var obj in this.textItems)
                {
                    if (arrayStr.Length > 0)
                    {
                        arrayStr.Append(' ');
                    }

                    // Elements where IsReadOnlyElement() is true print in parentheses after
                    // passing through gzim. Highlighted ones print through their own ToString. Any
                    // other element adds no text.
                    if (obj.IsReadOnlyElement())
                    {
                        arrayStr.Append("(" + Operator.gzim(obj.ToString()) + ")");
                    }
                    else if (obj.IsHighlighted())
                    {
                        arrayStr.Append(obj.ToString());
                    }
                }
            }
            else
            {
                foreach (var gp in this.GlyphPositions)
                {
                    if (arrayStr.Length > 0)
                    {
                        arrayStr.Append(' ');
                    }
                    // Each entry prints as its text in parentheses followed by its position when
                    // gzlo() is true, e.g. text "ab" with position -120 gives "(ab) -120".
                    arrayStr.Append("(" + Operator.gzim(gp.Text) + ")");
                    if (gp.gzlo())
                    {
                        arrayStr.Append(' ');
                        arrayStr.Append(gp.Position);
                    }
                }
            }
            return string.Format("[{0}] TJ", arrayStr.ToString());
        }

        internal override global::PdfObject __n200a1bd7e3bc710f66a1e72a()
        {
            // With no positions the result is an empty TextArray, and textItems is left as it was.
            if (this.glyphPositions == null)
            {
                return new TextArray();
            }
            // Rebuilt on every call, so repeated calls don't pile up entries. For example, entries
            // ("ab", -120) and ("c", no position) give the items ab, -120, c, with the number
            // added only when gzlo() is true.
            this.textItems = new List<IDomElement>();

            foreach (var current in this.glyphPositions)
            {
                IDocumentNode s = new IdTreeNode(this.gzic(), current.Text);
                this.textItems.Add((IDomElement)s);
                if (current.gzlo())
                {
                    IDocumentRef f = new PdfNumber(current.Position);
                    this.textItems.Add((IDomElement)f);
                }
            }

            // Copies the items into an AnnotationObjectWrapper built with gzic(), and the returned
            // TextArray wraps it.
            AnnotationObjectWrapper journaledArray = new AnnotationObjectWrapper(this.gzic());
            ((IItemList3)journaledArray).AddRange(this.textItems.ToArray());
            return new TextArray((IItemList3)journaledArray);
        }

        private void InitializeOperator(TextArray operands)
        {
            // Keeps every element in its original order, including elements that carry neither
            // children nor a document value.
            textItems = new List<IDomElement>();
            string tmpStr;
            this.glyphPositions = new List<GlyphPosition>();
            if (operands.cpqs() != null)
            {
                IItemList3 glyphsPositions = operands.cpqs();
                if (glyphsPositions != null)
                {
                    // tmpStr holds a string until a number pairs with it. A number with no pending
                    // string goes only into textItems. A string followed by another string gets an
                    // entry of its own without a position.
                    tmpStr = null;
                    double tmpD = 0;
                    foreach (IDomElement elem in glyphsPositions)
                    {
                        textItems.Add(elem);

                        // A non-null GetChildren() starts a new string. For example, (a) (b) -50
                        // yields "a" with no position, then "b" with -50.
                        if (elem.GetChildren() != null)
                        {
                            if (tmpStr != null)
                            {
                                ((List<GlyphPosition>)glyphPositions).Add(new GlyphPosition(tmpStr));
                            }
                            tmpStr = elem.GetChildren().__n4dec1ee1b213536942d87b88();
                        }

                        // A non-null GetDocument() carries a number. tmpD is overwritten each time
                        // but is paired only when a string is pending.
                        if (elem.GetDocument() != null)
                        {
                            tmpD = elem.GetDocument().GetDoubleValue();
                            //This PG consists of text and position.
                            if (tmpStr != null)
                            {
                                ((List<GlyphPosition>)glyphPositions).Add(new GlyphPosition(tmpStr, tmpD));
                                tmpStr = null;
                            }
                        }
                    }
                    //This PG consists of text and no position.
                    if (tmpStr != null)
                    {
                        ((List<GlyphPosition>)glyphPositions).Add(new GlyphPosition(tmpStr));
                    }
                }
                else
                {
                    throw new ArgumentException("GlyphsPositionShowText operator's parameter must be a JournaledArray");
                }
            }
            // Only elements where IsReadOnlyElement() is true contribute, each through
            // GetChildren().ToString(), appended in order with no separator.
            var tmpStrBuf = new StringBuilder();

            foreach (IDomElement elem in textItems)
            {
                if (elem.IsReadOnlyElement())
                {
                    tmpStrBuf.Append(elem.GetChildren().ToString());
                }
            }
            text = tmpStrBuf.ToString();
        }

        internal override void __n094451f49b892cc4eaef1de5(StringBuilder streamContent)
        {
            // Writes the array from the __nc0d751430a2ecb2c62ed967f object rather than textItems
            // or GlyphPositions, and writes nothing if that object is not a TextArray.
            TextArray operands = this.__nc0d751430a2ecb2c62ed967f() as TextArray;
            if (operands != null)
            {
                streamContent.Append(string.Format(" {0}", Operator.gzil(operands.cpqs())));
                streamContent.Append(operands.__nd078b56f5e7f9bc352e5d966());
            }
        }
    }
}
