/*
 * Walks the operators of a page or form and gathers the painted paths and form placements it finds
 * into Elements. Visit and VisitForm reset all per-run state, set a starting matrix and pass the
 * content to ProcessOperators. ProcessOperators classifies each operator by name, feeds it to a
 * running GraphicState, and builds the current SubPath until a paint operator finishes it. A save
 * pushes a clone of that state onto a stack and a restore pops it back. Do operators that name a
 * form recurse through ProcessDo, which caches each form's result by object id. Every content
 * collection processed is kept so that update suppression can be toggled on all of them.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    public class GraphicsAbsorber : IDisposable
    {
        /// <summary>
        /// Groups operator names into the actions ProcessOperators takes; None triggers no action,
        /// and the operator is only recorded when inside a form.
        /// </summary>
        private enum OperatorKind
        {
            None,
            GraphicsState,
            LineWidth,
            LineCap,
            LineJoin,
            MiterLimit,
            Dash,
            RenderingIntent,
            Flatness,
            SaveState,
            RestoreState,
            Transform,
            StartPath,
            ExtendPath,
            Paint,
            ClipPath,
            Color,
            Clip,
            EndPath,
            Form
        }

        private readonly bool trackState;
        /// <summary>
        /// Starting transform for the current visit: the page rotation from InitializeMatrix, or
        /// the matrix passed to VisitForm.
        /// </summary>
        internal Matrix matrix;
        /// <summary>
        /// First placement built for each form, keyed by object id, so later Do calls on the same
        /// form reuse its elements and operators.
        /// </summary>
        private Dictionary<int, XFormPlacement> placements;
        private GraphicElementCollection elements;
        /// <summary>
        /// Path being built between its start and its paint, clip or end operator; null when no
        /// path is open.
        /// </summary>
        private SubPath currentPath;
        /// <summary>
        /// Every content collection processed in this run: the page or root form, plus each form
        /// the first time it is processed. SuppressUpdate and ResumeUpdate walk this list.
        /// </summary>
        private List<OperatorCollection> operatorCollections;
        private Stack<GraphicState> stateStack;
        /// <summary>
        /// Object ids of the forms whose contents are on the current call stack.
        /// </summary>
        private HashSet<int> formsInProgress;
        private bool disposed;

        /// <summary>
        /// Builds the starting matrix from the page's rotate entry. A missing, null or non-numeric
        /// entry counts as zero, which gives a fresh Matrix.
        /// </summary>
        private void InitializeMatrix(Page page)
        {
            PdfObject rotate = page.PageObject.GetPageInfo().GetRotate();
            int rotation = 0;
            if (rotate != null && !rotate.IsNull() && rotate.IsNumber())
            {
                rotation += rotate.ToNumber().ToInt32();
                // Normalizes the rotation into [0, P), where P is
                // MathHelper.ToDegrees(Rotation.on360); for example, -90 becomes P - 90 and P + 30
                // becomes 30.
                while (rotation < 0)
                {
                    rotation = rotation + MathHelper.ToDegrees(Rotation.on360);
                }
                while (rotation >= MathHelper.ToDegrees(Rotation.on360))
                {
                    rotation = rotation - MathHelper.ToDegrees(Rotation.on360);
                }
            }
            if (rotation != 0)
            {
                IRectangleNode box = page.PageObject.GetPageInfo().GetMediaBox();
                // Width and height each take the larger value of a pair read from the media box.
                float width = (float)System.Math.Max(box.Yellow(), box.Cyan());
                float height = (float)System.Math.Max(box.Black(), box.Magenta());
                this.matrix = new Matrix(GraphicsState4.CreateRotationMatrix((double)rotation, width, height));
                return;
            }
            this.matrix = new Matrix();
        }

        public GraphicElementCollection Elements
        {
            get
            {
                return this.elements;
            }
        }

        /// <summary>
        /// Runs the walk over a form's contents with formMatrix as the starting transform instead
        /// of a page rotation. No parent placement is passed, so the elements found go to Elements.
        /// </summary>
        internal void VisitForm(XForm form, Matrix formMatrix, Page page)
        {
            this.Reset();
            this.matrix = formMatrix;
            this.operatorCollections.Add(form.Contents);
            GraphicState state = new GraphicState(form.Resources);
            if (!this.matrix.IsIdentity())
            {
                // A non-identity start matrix is applied as a ConcatenateMatrix, so it leads the
                // state's clip list and every path cloned later inherits it.
                state.ApplyConcatenateMatrix(new ConcatenateMatrix(this.matrix));
            }
            this.ProcessOperators(state, form.Contents, form.Resources, page, null);
        }

        /// <summary>
        /// Replaces the results of any earlier call, because Reset starts new collections; the
        /// page's rotation sets the starting matrix.
        /// </summary>
        public void Visit(Page page)
        {
            this.Reset();
            this.InitializeMatrix(page);
            this.operatorCollections.Add(page.Contents);
            GraphicState graphicState = new GraphicState(page.Resources);
            if (!this.matrix.IsIdentity())
            {
                // Applying the rotation as a ConcatenateMatrix puts it at the head of the clip
                // list, so every path snapshot taken later carries it.
                graphicState.ApplyConcatenateMatrix(new ConcatenateMatrix(this.matrix));
            }
            this.ProcessOperators(graphicState, page.Contents, page.Resources, page, null);
        }

        /// <summary>
        /// Must run before each walk, because it creates the collections the walk writes into and
        /// drops any open path.
        /// </summary>
        private void Reset()
        {
            this.placements = new Dictionary<int, XFormPlacement>();
            this.elements = new GraphicElementCollection();
            this.operatorCollections = new List<OperatorCollection>();
            this.stateStack = new Stack<GraphicState>();
            this.formsInProgress = new HashSet<int>();
            this.currentPath = null;
        }

        /// <summary>
        /// Single-character names are matched directly, and longer names are compared against
        /// entries from StringTable5. Anything unmatched gives None.
        /// </summary>
        private static OperatorKind Classify(string name)
        {
            if (name.Length == 1)
            {
                switch (name[0])
                {
                    case 'B':
                    case 'F':
                    case 'S':
                    case 'b':
                    case 'f':
                    case 's':
                        return OperatorKind.Paint;
                    case 'G':
                    case 'K':
                    case 'g':
                    case 'k':
                        return OperatorKind.Color;
                    case 'J':
                        return OperatorKind.LineCap;
                    case 'j':
                        return OperatorKind.LineJoin;
                    case 'M':
                        return OperatorKind.MiterLimit;
                    case 'Q':
                        return OperatorKind.RestoreState;
                    case 'W':
                        return OperatorKind.ClipPath;
                    case 'c':
                    case 'h':
                    case 'l':
                    case 'v':
                    case 'y':
                        return OperatorKind.ExtendPath;
                    case 'd':
                        return OperatorKind.Dash;
                    case 'i':
                        return OperatorKind.Flatness;
                    case 'm':
                        return OperatorKind.StartPath;
                    case 'n':
                        return OperatorKind.EndPath;
                    case 'q':
                        return OperatorKind.SaveState;
                    case 'w':
                        return OperatorKind.LineWidth;
                }
                return OperatorKind.None;
            }
            if (name == StringTable5.Lookup(-844165351))
            {
                return OperatorKind.GraphicsState;
            }
            if (name == StringTable5.Lookup(-844162301))
            {
                return OperatorKind.RenderingIntent;
            }
            if (name == StringTable5.Lookup(-844162280))
            {
                return OperatorKind.StartPath;
            }
            if (name == StringTable5.Lookup(-844740031))
            {
                return OperatorKind.Transform;
            }
            if (name == StringTable5.Lookup(-845045723)
                || name == StringTable5.Lookup(-845036961)
                || name == StringTable5.Lookup(-845036954))
            {
                return OperatorKind.Paint;
            }
            if (name == StringTable5.Lookup(-845042395))
            {
                return OperatorKind.ClipPath;
            }
            if (name == StringTable5.Lookup(-845084936)
                || name == StringTable5.Lookup(-844726787)
                || name == StringTable5.Lookup(-845108191)
                || name == StringTable5.Lookup(-844203761)
                || name == StringTable5.Lookup(-844658781)
                || name == StringTable5.Lookup(-845085041)
                || name == StringTable5.Lookup(-845086737)
                || name == StringTable5.Lookup(-844661757))
            {
                return OperatorKind.Color;
            }
            if (name == StringTable5.Lookup(-844181729))
            {
                return OperatorKind.Form;
            }
            if (name == StringTable5.Lookup(-844875976))
            {
                return OperatorKind.Clip;
            }
            return OperatorKind.None;
        }

        /// <summary>
        /// Walks the collection once using 1-based indexes. Operators inside BT/ET text blocks are
        /// skipped entirely. Every other operator is classified and applied to the running state,
        /// and also to the open path's own state when one exists; inside a form it is then recorded
        /// into the placement. state is a parameter that Q replaces, so a restore never reaches the
        /// caller's variable.
        /// </summary>
        private void ProcessOperators(GraphicState state, OperatorCollection operators, Resources resources, Page page, XFormPlacement placement)
        {
            bool isInForm = placement != null;
            int textDepth = 0;
            int count = operators.Count;
            for (int i = 1; i <= count; i++)
            {
                Operator op = operators.GetAt(i);
                // Null entries are skipped and are neither processed nor recorded.
                if (op == null)
                {
                    continue;
                }
                // Nested text blocks are counted, so only operators at depth zero are processed;
                // BT and ET themselves are never recorded.
                if (op is BT)
                {
                    textDepth++;
                }
                else if (op is ET)
                {
                    textDepth--;
                }
                else if (textDepth == 0)
                {
                    string name = op.GetOperatorName();
                    if (name != null)
                    {
                        switch (Classify(name))
                        {
                            case OperatorKind.GraphicsState:
                                // State operators go to the open path's state as well as the
                                // running one, so a change made after the path started still
                                // applies to that path when it is painted.
                                if (this.currentPath != null)
                                {
                                    this.currentPath.GetState().ApplyGraphicsStateOperator(op);
                                }
                                state.ApplyGraphicsStateOperator(op);
                                break;
                            case OperatorKind.LineWidth:
                                if (this.currentPath != null)
                                {
                                    this.currentPath.GetState().AddLineWidthOperator(op);
                                }
                                state.AddLineWidthOperator(op);
                                break;
                            case OperatorKind.LineCap:
                                if (this.currentPath != null)
                                {
                                    this.currentPath.GetState().AddLineCapOperator(op);
                                }
                                state.AddLineCapOperator(op);
                                break;
                            case OperatorKind.LineJoin:
                                if (this.currentPath != null)
                                {
                                    this.currentPath.GetState().AddLineJoinOperator(op);
                                }
                                state.AddLineJoinOperator(op);
                                break;
                            case OperatorKind.MiterLimit:
                                if (this.currentPath != null)
                                {
                                    this.currentPath.GetState().AddMiterLimitOperator(op);
                                }
                                state.AddMiterLimitOperator(op);
                                break;
                            case OperatorKind.Dash:
                                if (this.currentPath != null)
                                {
                                    this.currentPath.GetState().AddDashOperator(op);
                                }
                                state.AddDashOperator(op);
                                break;
                            case OperatorKind.RenderingIntent:
                                if (this.currentPath != null)
                                {
                                    this.currentPath.GetState().AddRenderingIntentOperator(op);
                                }
                                state.AddRenderingIntentOperator(op);
                                break;
                            case OperatorKind.Flatness:
                                if (this.currentPath != null)
                                {
                                    this.currentPath.GetState().AddFlatnessOperator(op);
                                }
                                state.AddFlatnessOperator(op);
                                break;
                            case OperatorKind.SaveState:
                                // A clone is saved, not the live object, because later operators
                                // keep changing state.
                                this.stateStack.Push(state.CloneState());
                                break;
                            case OperatorKind.RestoreState:
                                // A restore with nothing saved is ignored and the current state is
                                // kept.
                                if (this.stateStack.Count > 0)
                                {
                                    state = this.stateStack.Pop();
                                }
                                break;
                            case OperatorKind.Transform:
                                if (this.currentPath != null)
                                {
                                    this.currentPath.GetState().ApplyConcatenateMatrix(op);
                                }
                                state.ApplyConcatenateMatrix(op);
                                break;
                            case OperatorKind.StartPath:
                                // The first start operator opens a path with a snapshot of the
                                // current state. Further start operators while that path is open
                                // are appended to the same path.
                                if (this.currentPath == null)
                                {
                                    GraphicState pathState = state.CloneState();
                                    this.currentPath = SubPath.Create(new List<Operator> { op }, pathState, operators, page).WithParent(placement).Build();
                                    break;
                                }
                                this.currentPath.Operators.Add(op);
                                break;
                            case OperatorKind.ExtendPath:
                                // Extend operators that arrive with no open path are dropped.
                                if (this.currentPath != null)
                                {
                                    this.currentPath.Operators.Add(op);
                                }
                                break;
                            case OperatorKind.Paint:
                                // A paint operator closes the path and files it under the
                                // enclosing form placement, or under Elements at top level;
                                // painting with no open path does nothing.
                                if (this.currentPath != null)
                                {
                                    this.currentPath.Operators.Add(op);
                                    if (placement == null)
                                    {
                                        this.elements.Add(this.currentPath);
                                    }
                                    else
                                    {
                                        placement.Elements.Add(this.currentPath);
                                    }
                                    this.currentPath = null;
                                }
                                break;
                            case OperatorKind.ClipPath:
                                // GetAt is 1-based, so the i < count test guards the read of the
                                // following operator.
                                Operator nextOperator = i < count ? operators.GetAt(i + 1) : null;
                                // When a paint operator follows directly, the path stays open and
                                // is painted as usual, and the clip operator itself is not added
                                // to it.
                                if (nextOperator != null && IsPaintOperator(nextOperator.GetOperatorName()))
                                {
                                    break;
                                }
                                // Otherwise the path's operators, then the clip operator, join the
                                // running state's clip list and the path is discarded. For
                                // example, m l l h W n adds those first five operators here; n
                                // then finds no open path and is added as well.
                                if (this.currentPath != null)
                                {
                                    foreach (Operator pathOperator in this.currentPath.Operators)
                                    {
                                        state.AddClipOperator(pathOperator);
                                    }
                                }
                                state.AddClipOperator(op);
                                this.currentPath = null;
                                break;
                            case OperatorKind.Color:
                                if (this.currentPath != null)
                                {
                                    this.currentPath.GetState().AddColorOperator(op);
                                }
                                state.AddColorOperator(op);
                                break;
                            case OperatorKind.Clip:
                                // Clip-kind operators go straight into the running state's clip
                                // list.
                                state.AddClipOperator(op);
                                break;
                            case OperatorKind.EndPath:
                                // An end operator with an open path discards that path unpainted;
                                // with no open path, the end operator is kept in the clip list.
                                if (this.currentPath != null)
                                {
                                    this.currentPath = null;
                                    break;
                                }
                                state.AddClipOperator(op);
                                break;
                            case OperatorKind.Form:
                                this.ProcessDo(state, op, resources, operators, placement, page);
                                break;
                        }
                    }
                    // Recording happens after processing, so a Do's nested operators land in the
                    // nested placement while the Do itself lands in this one.
                    this.RecordOperator(op, placement, isInForm);
                }
            }
        }

        /// <summary>
        /// Names that are not form XObjects in these resources are ignored. A form seen before gets
        /// a new placement that reuses the cached elements and operators. A new form has its
        /// contents walked into a fresh placement first.
        /// </summary>
        private void ProcessDo(GraphicState state, Operator op, Resources resources, OperatorCollection operators, XFormPlacement placement, Page page)
        {
            Do doOperator = op as Do;
            XFormCollection forms = resources.Forms;
            if (forms == null)
            {
                return;
            }
            if (!forms.IsFormXObject(doOperator.Name))
            {
                return;
            }
            XForm xForm = forms[doOperator.Name];
            int formId = xForm.EngineObject.GetObjectId();
            // An id is in the set only while that form's own walk is on the call stack. Drawing a
            // form twice in sequence is therefore allowed, but drawing it from within itself,
            // directly or through other forms, is skipped.
            if (this.formsInProgress.Contains(formId))
            {
                return;
            }
            if (this.placements.ContainsKey(xForm.EngineObject.GetObjectId()))
            {
                // The new placement carries a clone of the current state and this Do, but the
                // form's contents are not walked again.
                XFormPlacement xFormPlacement = XFormPlacement.Create(xForm, doOperator, state.CloneState(), operators, page).WithParent(placement).WithElements(this.placements[xForm.EngineObject.GetObjectId()].Elements, true).WithOperators(this.placements[xForm.EngineObject.GetObjectId()].GetOperators()).Build();
                if (placement == null)
                {
                    this.elements.Add(xFormPlacement);
                }
                else
                {
                    placement.Elements.Add(xFormPlacement);
                }
            }
            else
            {
                XFormPlacement xFormPlacement2 = XFormPlacement.Create(xForm, doOperator, state.CloneState(), operators, page).WithParent(placement).Build();
                // The form's contents start from a fresh state built from the form's own
                // resources, not from the caller's state.
                GraphicState graphicState = new GraphicState(xForm.Resources);
                // One entry is pushed for the form's duration and one is popped afterwards, so a Q
                // in the form with no matching q pops this entry rather than a state the caller
                // saved.
                this.stateStack.Push(graphicState.CloneState());
                this.formsInProgress.Add(formId);
                try
                {
                    // The id is removed in finally, so an exception leaves no form marked as in
                    // progress.
                    this.ProcessOperators(graphicState, xForm.Contents, xForm.Resources, page, xFormPlacement2);
                }
                finally
                {
                    this.formsInProgress.Remove(formId);
                }
                if (this.stateStack.Count > 0)
                {
                    this.stateStack.Pop();
                }
                // The placement is attached only after its contents have filled its elements.
                if (placement != null)
                {
                    placement.Elements.Add(xFormPlacement2);
                }
                else
                {
                    this.elements.Add(xFormPlacement2);
                }
                this.operatorCollections.Add(xForm.Contents);
                // The placement is cached only after a walk finishes. A repeat id cannot reach
                // this Add, because the ContainsKey check sends repeats down the other branch.
                this.placements.Add(xForm.EngineObject.GetObjectId(), xFormPlacement2);
            }
        }

        /// <summary>
        /// Only operators walked inside a form are kept, in the placement for that form; top-level
        /// page operators are not recorded here.
        /// </summary>
        private void RecordOperator(Operator op, XFormPlacement placement, bool isInForm)
        {
            if (isInForm)
            {
                placement.GetOperators().Add(op);
            }
        }

        /// <summary>
        /// Must follow Visit or VisitForm, because the list is created by Reset. Forms reused from
        /// the cache add no entry.
        /// </summary>
        public void SuppressUpdate()
        {
            for (int i = 0; i < this.operatorCollections.Count; i++)
            {
                this.operatorCollections[i].SuppressUpdate();
            }
        }

        public void ResumeUpdate()
        {
            for (int i = 0; i < this.operatorCollections.Count; i++)
            {
                this.operatorCollections[i].ResumeUpdate();
            }
        }

        /// <summary>
        /// Matches the names Classify treats as Paint: single characters from the same set, and
        /// two-character names equal to the same three looked-up names, each compared only after a
        /// first-character test.
        /// </summary>
        internal static bool IsPaintOperator(string name)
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
                    default:
                        break;
                    }
                    break;
                case 2:
                    switch (name[0])
                    {
                    case 'B':
                        if (!(name == StringTable5.Lookup(-845036961)))
                        {
                            break;
                        }
                        return true;
                    case 'b':
                        if (!(name == StringTable5.Lookup(-845036954)))
                        {
                            break;
                        }
                        return true;
                    case 'f':
                        if (!(name == StringTable5.Lookup(-845045723)))
                        {
                            break;
                        }
                        return true;
                    default:
                        break;
                    }
                    break;
                }
            }
            return false;
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag stops a second pass, and Elements returns null afterwards. With
        /// disposing false, nothing is released, but the flag is still set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if (disposing && this.elements != null)
            {
                foreach (GraphicElement element in this.elements)
                {
                    element.Dispose();
                }
                this.elements.Clear();
                this.elements = null;
            }
            this.disposed = true;
        }
    }
}
