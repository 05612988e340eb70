/*
 * Walks the operators of a page's content stream, and of the forms it draws, and collects the
 * paths they paint as graphic elements. Visit and VisitForm reset the per-run fields, seed a
 * GraphicState with a starting matrix, and hand the operator list to VisitOperators, which passes
 * each operator outside BT/ET text blocks to VisitOperator by name. Path-building operators grow
 * currentSubPath, which carries a clone of the state taken when the path began; a painting
 * operator moves it into Elements or into the enclosing form placement, and a clipping operator
 * folds it into the graphic state instead. The q and Q operators push and pop clones on the shared
 * states stack, and each form reached through a Do operator is walked once, recursively, with
 * later uses reusing the first placement's elements. Every content collection walked is remembered
 * so SuppressUpdate and ResumeUpdate reach all of them.
 */
using DraneZo.Operators;
using System.Collections.Generic;
using System;
using DraneZo;
namespace DraneZo.Vector
{
    /// <summary>
    /// Represents an absorbing page visitor.
    /// </summary>
    public class GraphicsAbsorber : IDisposable
    {
        /// <summary>
        /// Keyed by the value xForm.hkdm.__nd21e3dc9d2efd3e15cc76d8f() returns, mapped to the first
        /// placement created for that form; a later Do of the same form reuses that placement's
        /// elements and operators instead of walking the form again.
        /// </summary>
        private Dictionary<int, XFormPlacement> visitedForms;
        private readonly bool extendedState;
        /// <summary>
        /// Starting matrix of a run: the rotation matrix from SetPageMatrix for Visit, or the
        /// caller's placement matrix for VisitForm.
        /// </summary>
        internal Matrix currentMatrix;
        private GraphicElementCollection elements;
        /// <summary>
        /// Path under construction, or null between paths. It is a field, not a parameter, so it
        /// stays shared while nested forms are walked.
        /// </summary>
        private SubPath currentSubPath;
        /// <summary>
        /// Every operator collection walked in the last run, page or form, in the order first
        /// reached.
        /// </summary>
        private List<OperatorCollection> contents;
        /// <summary>
        /// One stack for all nesting levels; each VisitOperators call records its starting depth so
        /// its Q operators only pop states pushed above that depth.
        /// </summary>
        private Stack<GraphicState> states;
        private bool disposed;
        /// <summary>
        /// Builds currentMatrix from the page's rotation value and box. The rotation is brought
        /// into the range from zero up to, but excluding, the full-turn value that
        /// AngleHelper.gdxg(Rotation.on360) returns.
        /// </summary>
        private void SetPageMatrix(Page page)
        {
            // Adjust for page rotation.
            var r = page.hhjn.__ne8c2fbaffcc3ce4989dce0a5().__n0746c7c4ff51299451272025();
            // Rotation stays zero when the entry is null, dirty or not active, which leads to a
            // matrix from the parameterless constructor.
            var rotate = 0;
            if (r != null)
            {
                if (r.IsDirty() == false
                        && r.IsActive())
                {
                    rotate += r.__ne0ed6a0e31708bedd3f22f73().__n0e639b05a4c87805590b72a7();
                    // Two loops so that both negative values and values of a full turn or more end
                    // up in range; each loop runs once per full turn out of range.
                    while (rotate < 0)
                    {
                        rotate += AngleHelper.gdxg(Rotation.on360);
                    }

                    while (rotate >= AngleHelper.gdxg(Rotation.on360))
                    {
                        rotate -= AngleHelper.gdxg(Rotation.on360);
                    }
                }
            }

            // Only a nonzero rotation goes through MatrixFactory.ffnm, which receives the rotation
            // together with the box width and height.
            if (rotate != 0)
            {
                var box = page.hhjn.__ne8c2fbaffcc3ce4989dce0a5().__naedcb5249b0d7c252f5f9930();
                // Width and height are the larger of each pair of opposite box edges, not their
                // difference.
                var w = (float)Math.Max(box.Right(),
                        box.Left());
                var h = (float)Math.Max(box.Bottom(),
                        box.Top());
                currentMatrix = new Matrix(
                        MatrixFactory.ffnm(rotate, w, h));
            }
            else
            {
                currentMatrix = new Matrix();
            }
        }
        /// <summary>
        /// Gets the Graphics Elements absorbed from the visited <see cref="Page"/>.
        /// </summary>
        public GraphicElementCollection Elements
        {
            get
            {
                // Null before the first Visit or VisitForm, and null again after Dispose.
                return elements;
            }
        }
        /// <summary>
        /// Like Visit, but the caller supplies the starting matrix and no page rotation is read;
        /// the null placement passed on sends painted paths to Elements.
        /// </summary>
        internal void VisitForm(XForm xForm, Matrix placementMatrix, Page page)
        {
            // Clears all results of any earlier run, so the absorber only holds what the latest
            // call found.
            Reset();
            currentMatrix = placementMatrix;
            contents.Add(xForm.Contents);
            var graphicsState = new GraphicState(xForm.Resources);
            // The starting matrix enters the state only when hguf() is false;
            // GraphicState.ConcatenateMatrix also appends the operator to the state's operator and
            // clip lists.
            if (currentMatrix.hguf() == false)
            {
                graphicsState.ConcatenateMatrix(
                        new ConcatenateMatrix(currentMatrix));
            }

            VisitOperators(graphicsState, xForm.Contents, xForm.Resources, page, null);
        }
        /// <summary>
        /// Visits the specified page.
        /// </summary>
        /// <param name="page">The page.</param>
        public void Visit(Page page)
        {
            Reset();
            // The page's rotation decides the starting matrix before any operator is read.
            SetPageMatrix(page);
            contents.Add(page.Contents);
            var graphicsState = new GraphicState(page.Resources);
            if (currentMatrix.hguf() == false)
            {
                // Same seeding as VisitForm: a synthetic cm-style operator carrying currentMatrix
                // is recorded in the state.
                graphicsState.ConcatenateMatrix(new ConcatenateMatrix(currentMatrix));
            }

            // Null placement means painted paths go to Elements and IncludeOperator collects
            // nothing at this level.
            VisitOperators(graphicsState, page.Contents, page.Resources, page, null);
        }
        /// <summary>
        /// Replaces every per-run collection with a new empty one and drops any half-built path.
        /// </summary>
        private void Reset()
        {
            visitedForms = new Dictionary<int, XFormPlacement>();
            elements = new GraphicElementCollection();
            contents = new List<OperatorCollection>();
            states = new Stack<GraphicState>();
            currentSubPath = null;
        }
        /// <summary>
        /// Runs the operators of one content stream in order, threading the graphic state through
        /// VisitOperator, which may return a different state after a Q.
        /// </summary>
        private void VisitOperators(GraphicState gs, OperatorCollection operators,
                Resources resources, Page page, XFormPlacement currentXFormPlacement)
        {
            // Count of BT minus ET seen so far; while it is nonzero, operators are skipped, so
            // nested BT blocks need as many ET operators to resume.
            var textOperatorLevel = 0;
            // Depth of the shared stack at entry; Q operators in this stream cannot pop below it.
            var baseDepth = states.Count;
            // True only while walking a form, where every operator is copied into the placement.
            var includeOperator = currentXFormPlacement != null;
            // The collection is read with indices 1 to Count inclusive; ClipSubPath relies on j +
            // 1 naming the following operator.
            for (var j = 1; j <= operators.Count; j++)
            {
                var op = operators.__n0933bce795f49d69b32198b6(j);
                // Null entries are skipped entirely, so they are neither visited nor copied into
                // the placement.
                if (op == null)
                {
                    continue;
                }

                if (op is BT)
                {
                    textOperatorLevel++;
                }
                else if (op is ET)
                {
                    textOperatorLevel--;
                }
                else if (textOperatorLevel == 0)
                {
                    // The returned state replaces gs because a Q swaps in the state saved by the
                    // matching q.
                    gs = VisitOperator(gs, op, j, resources, operators, currentXFormPlacement, page, baseDepth);
                }

                // Copies every non-null operator, BT, ET and text operators included, into the
                // placement when inside a form.
                IncludeOperator(op, currentXFormPlacement, includeOperator);
            }
        }

        /// <summary>
        /// Dispatches on name length and first character; two- and three-character names must also
        /// equal a StringTable entry. Unmatched names and a null name leave the state unchanged.
        /// </summary>
        private GraphicState VisitOperator(GraphicState gs, Operator op, int j, Resources resources,
            OperatorCollection operators, XFormPlacement currentXFormPlacement, Page page, int baseDepth)
        {
            Operator o = op;
            var name = o.__ndbca73ebb866669ab3b36962();
            if (name == null)
                return gs;
            switch (name.Length)
            {
                case 1:
                    switch (name[0])
                    {
                        // Single-letter painting operators finish the current path.
                        case 'B':
                        case 'F':
                        case 'S':
                        case 'b':
                        case 'f':
                        case 's':
                            PaintSubPath(o, currentXFormPlacement);
                            break;
                        // Single-letter color operators go through RecordColor, which updates both
                        // the path's state and gs.
                        case 'G':
                        case 'K':
                        case 'g':
                        case 'k':
                            RecordColor(gs, o);
                            break;
                        // Style setters update the open path's own state clone as well as gs, so a
                        // path picks up style changes made between its start and its painting.
                        case 'J':
                            if (currentSubPath != null)
                            {
                                currentSubPath.hjyr().RecordLineCap(o);
                            }

                            gs.RecordLineCap(o);
                            break;
                        case 'M':
                            if (currentSubPath != null)
                            {
                                currentSubPath.hjyr().RecordMiterLimit(o);
                            }

                            gs.RecordMiterLimit(o);
                            break;
                        case 'Q':
                            // The state saved by the matching q replaces the current one, which is
                            // discarded. A Q with nothing saved in this content stream is ignored.
                            if (states.Count > baseDepth)
                            {
                                gs = states.Pop();
                            }
                            break;
                        // A W may fold the current path into the clip list unless a painting
                        // operator comes next.
                        case 'W':
                            ClipSubPath(gs, o, operators, j);
                            break;
                        // Segment and close operators extend the current path.
                        case 'c':
                        case 'h':
                        case 'l':
                        case 'v':
                        case 'y':
                            currentSubPath.Operators.Add(o);
                            break;
                        case 'd':
                            if (currentSubPath != null)
                            {
                                currentSubPath.hjyr().RecordDashPattern(o);
                            }

                            gs.RecordDashPattern(o);
                            break;
                        case 'i':
                            if (currentSubPath != null)
                            {
                                currentSubPath.hjyr().RecordRenderingIntent(o);
                            }

                            gs.RecordRenderingIntent(o);
                            break;
                        case 'j':
                            if (currentSubPath != null)
                            {
                                currentSubPath.hjyr().RecordLineJoin(o);
                            }

                            gs.RecordLineJoin(o);
                            break;
                        case 'm':
                            BeginSubPath(gs, o, operators, currentXFormPlacement, page);
                            break;
                        // An open path is dropped without being painted or clipped. With no open
                        // path, as after W has already folded it away in a W n sequence, n is
                        // appended to the clip list.
                        case 'n':
                            if (currentSubPath != null)
                            {
                                currentSubPath = null;
                            }
                            else
                            {
                                gs.AddClipOperator(o);
                            }

                            break;
                        // The saved clone owns new lists, so later changes to gs do not reach it.
                        case 'q':
                            states.Push(gs.Clone2());
                            break;
                        case 'w':
                            if (currentSubPath != null)
                            {
                                currentSubPath.hjyr().RecordLineWidth(o);
                            }

                            gs.RecordLineWidth(o);
                            break;
                    }

                    break;
                // A first character only narrows the choice; the full two-character name must
                // match its StringTable entry or the operator is ignored.
                case 2:
                    switch (name[0])
                    {
                        case 'B':
                            if (name == StringTable.bcuv(516311946))
                            {
                                PaintSubPath(o, currentXFormPlacement);
                            }

                            break;
                        case 'C':
                            if (name == StringTable.bcuv(516368533))
                            {
                                RecordColor(gs, o);
                            }

                            break;
                        // The only two-character name starting with D that is handled draws a
                        // form.
                        case 'D':
                            if (name == StringTable.bcuv(516507056))
                            {
                                VisitXForm(gs, o, resources, operators, currentXFormPlacement, page);
                            }

                            break;
                        case 'R':
                            if (name == StringTable.bcuv(516329191))
                            {
                                RecordColor(gs, o);
                            }

                            break;
                        case 'S':
                            if (name == StringTable.bcuv(516551584))
                            {
                                RecordColor(gs, o);
                            }

                            break;
                        case 'W':
                            if (name == StringTable.bcuv(516303056))
                            {
                                ClipSubPath(gs, o, operators, j);
                            }

                            break;
                        case 'b':
                            if (name == StringTable.bcuv(516311953))
                            {
                                PaintSubPath(o, currentXFormPlacement);
                            }

                            break;
                        // One matching name concatenates a matrix into both the path's state and
                        // gs; the other is a color operator.
                        case 'c':
                            if (name == StringTable.bcuv(516014786))
                            {
                                if (currentSubPath != null)
                                {
                                    currentSubPath.hjyr().ConcatenateMatrix(o);
                                }

                                gs.ConcatenateMatrix(o);
                            }
                            else if (name == StringTable.bcuv(516028094))
                            {
                                RecordColor(gs, o);
                            }

                            break;
                        case 'f':
                            if (name == StringTable.bcuv(516304336))
                            {
                                PaintSubPath(o, currentXFormPlacement);
                            }

                            break;
                        case 'g':
                            if (name == StringTable.bcuv(516457916))
                            {
                                if (currentSubPath != null)
                                {
                                    currentSubPath.hjyr().RecordExtGState(o);
                                }

                                gs.RecordExtGState(o);
                            }

                            break;
                        // Three names share the first character: one sets flatness, one begins a
                        // path, one is a color operator.
                        case 'r':
                            if (name == StringTable.bcuv(516460984))
                            {
                                if (currentSubPath != null)
                                {
                                    currentSubPath.hjyr().RecordFlatness(o);
                                }

                                gs.RecordFlatness(o);
                            }
                            else if (name == StringTable.bcuv(516460957))
                            {
                                BeginSubPath(gs, o, operators, currentXFormPlacement, page);
                            }
                            else if (name == StringTable.bcuv(516329104))
                            {
                                RecordColor(gs, o);
                            }

                            break;
                        case 's':
                            if (name == StringTable.bcuv(515902613))
                            {
                                RecordColor(gs, o);
                            }

                            break;
                    }

                    break;
                // Three-character names: two are color operators, and one starting with 'a' only
                // goes to the clip list.
                case 3:
                    switch (name[0])
                    {
                        case 'S':
                            if (name == StringTable.bcuv(516388231))
                            {
                                RecordColor(gs, o);
                            }

                            break;
                        case 'a':
                            if (name == StringTable.bcuv(516144235))
                            {
                                gs.AddClipOperator(o);
                            }

                            break;
                        case 's':
                            if (name == StringTable.bcuv(515962677))
                            {
                                RecordColor(gs, o);
                            }

                            break;
                    }

                    break;
            }

            return gs;
        }

        /// <summary>
        /// GraphicState.RecordColor ignores operators that are not one of its color or color-space
        /// types, so passing other operators here changes nothing.
        /// </summary>
        private void RecordColor(GraphicState gs, Operator o)
        {
            if (currentSubPath != null)
            {
                currentSubPath.hjyr().RecordColor(o);
            }

            gs.RecordColor(o);
        }

        /// <summary>
        /// The first begin operator creates a path holding a clone of gs, so later state changes
        /// reach the path only through hjyr(); any further begin before painting appends to the
        /// same path.
        /// </summary>
        private void BeginSubPath(GraphicState gs, Operator o, OperatorCollection operators,
            XFormPlacement currentXFormPlacement, Page page)
        {
            if (currentSubPath == null)
            {
                var cloned = gs.Clone2();
                currentSubPath = SubPath.Create(
                        new List<Operator>() { o },
                        cloned, operators, page)
                        .hkbe(currentXFormPlacement)
                        .hkbf();
            }
            else
            {
                currentSubPath.Operators.Add(o);
            }
        }

        /// <summary>
        /// With no open path the painting operator is ignored. Otherwise it is appended so the
        /// element keeps its complete operator sequence, and the path goes to Elements at page
        /// level or to the placement inside a form.
        /// </summary>
        private void PaintSubPath(Operator o, XFormPlacement currentXFormPlacement)
        {
            if (currentSubPath == null)
            {
                return;
            }

            currentSubPath.Operators.Add(o);
            if (currentXFormPlacement == null)
            {
                elements.Add(currentSubPath);
            }
            else
            {
                currentXFormPlacement.Elements.Add(currentSubPath);
            }

            currentSubPath = null;
        }

        /// <summary>
        /// When the next operator paints, the path is left open so that operator paints it.
        /// Otherwise the path's operators and then the clip operator are appended to the clip list
        /// and the path is dropped. For example, in m l h W n, W copies m, l and h, followed by W
        /// itself, and n then also lands in the clip list.
        /// </summary>
        private void ClipSubPath(GraphicState gs, Operator o, OperatorCollection operators, int j)
        {
            if (IsPathPainting(operators
                    .__n0933bce795f49d69b32198b6(j + 1)
                    .__ndbca73ebb866669ab3b36962()))
            {
                return;
            }

            foreach (var f in currentSubPath.Operators)
            {
                gs.AddClipOperator(f);
            }

            gs.AddClipOperator(o);

            currentSubPath = null;
        }

        /// <summary>
        /// Resolves a Do operator against the resources' forms and turns it into a form placement.
        /// </summary>
        private void VisitXForm(GraphicState gs, Operator o, Resources resources,
            OperatorCollection operators, XFormPlacement currentXFormPlacement, Page page)
        {
            var op = o as Do;
            XForm xForm = null;
            XFormPlacement currentXform;
            var xForms = resources.Forms;
            // A missing forms dictionary or an unknown name leaves the Do without an element.
            if (xForms == null)
            {
                return;
            }

            if (!xForms.hkep(op.Name))
            {
                return;
            }

            xForm = xForms[op.Name];
            // For a form already walked, a new placement gets its own clone of the caller's state
            // but reuses the first placement's elements and operators; the form is not walked
            // again.
            if (visitedForms.ContainsKey(xForm.hkdm.__nd21e3dc9d2efd3e15cc76d8f()))
            {
                // Set current XFormPlacement elements and current clips.
                currentXform =
                    XFormPlacement.Create(
                            xForm, op, gs.Clone2(),
                            operators, page)
                    .hkcv(currentXFormPlacement)
                    .hkcw(
                            visitedForms[xForm.hkdm.__nd21e3dc9d2efd3e15cc76d8f()]
                                    .Elements,
                            true)
                    .hkcx(
                            visitedForms[xForm.hkdm.__nd21e3dc9d2efd3e15cc76d8f()]
                                    .GetOperators())
                    .hkcy();
                if (currentXFormPlacement == null)
                {
                    elements.Add(currentXform);
                }
                else
                {
                    currentXFormPlacement.Elements.Add(currentXform);
                }
            }
            else
            {
                // First use of a form: a placement holding a clone of the caller's state, chained
                // to any enclosing placement.
                currentXform =
                    XFormPlacement
                            .Create(xForm, op,
                                    gs.Clone2(),
                                    operators, page)
                            .hkcv(currentXFormPlacement).hkcy();
                // The form's operators run on a new state built from the form's own resources, not
                // on gs.
                var xFormGraphicsState = new GraphicState(xForm.Resources);
                // The extra push raises the depth that the nested VisitOperators records, so an
                // unmatched Q in the form cannot pop states saved by the caller; the matching Pop
                // follows the walk.
                states.Push(xFormGraphicsState.Clone2());
                VisitOperators(xFormGraphicsState, xForm.Contents,
                        xForm.Resources, page, currentXform);
                states.Pop();
                // The placement is added to its parent only after its own contents have been
                // walked.
                if (currentXFormPlacement != null)
                {
                    currentXFormPlacement.Elements.Add(currentXform);
                }
                else
                {
                    elements.Add(currentXform);
                }

                contents.Add(xForm.Contents);
                // Recorded after the walk, so the entry always holds a placement with its elements
                // already filled.
                visitedForms.Add(xForm.hkdm.__nd21e3dc9d2efd3e15cc76d8f(),
                        currentXform);
            }
        }

        /// <summary>
        /// Copies an operator into the placement's operator list when the walk is inside a form.
        /// </summary>
        private void IncludeOperator(Operator op, XFormPlacement xForm, bool includeOp)
        {
            if (includeOp)
            {
                xForm.GetOperators().Add(op);
            }
        }
        /// <summary>
        /// Suppress update to docblock when Update() is called on any PDF element.
        /// </summary>
        public void SuppressUpdate()
        {
            // Reaches every content collection from the last run, forms included.
            for (var i = 0; i < contents.Count; i++)
            {
                contents[i].SuppressUpdate();
            }
        }

        /// <summary>
        /// Allow update to page after suppressUpdate flag in page contents set to false.
        /// </summary>
        public void ResumeUpdate()
        {
            for (var i = 0; i < contents.Count; i++)
            {
                contents[i].ResumeUpdate();
            }
        }

        /// <summary>
        /// Recognises the same painting names that VisitOperator passes to PaintSubPath; a null
        /// name returns false.
        /// </summary>
        internal static bool IsPathPainting(string name)
        {
            if (name != null)
            {
                switch (name.Length)
                {
                    case 1:
                        switch (name[0])
                        {
                            case 'B':
                            case 'F':
                            case 'S':
                            case 'b':
                            case 'f':
                            case 's':
                                return true;
                        }

                        break;
                    case 2:
                        switch (name[0])
                        {
                            case 'B':
                                if (name == StringTable.bcuv(516311946))
                                {
                                    return true;
                                }

                                break;
                            case 'b':
                                if (name == StringTable.bcuv(516311953))
                                {
                                    return true;
                                }

                                break;
                            case 'f':
                                if (name == StringTable.bcuv(516304336))
                                {
                                    return true;
                                }

                                break;
                        }

                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);

            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposes the unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        /// Returns true when unnecessary to finalize the specified
        /// instance of the GraphicsAbsorber.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing once disposed.
            if (disposed)
            {
                return;
            }

            // Each element is disposed, then the collection is cleared and released, so Elements
            // returns null afterwards.
            if (disposing && elements != null)
            {
                foreach (var element in elements)
                {
                    element.Dispose();
                }

                elements.Clear();
                elements = null;
            }

            disposed = true;
        }
    }
}
