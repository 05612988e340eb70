/*
 * Walks the operators of a page or form content stream and collects painted paths and placed forms
 * as graphic elements. VisitOperators keeps a running GraphicState and saves and restores
 * snapshots on a stack that nested forms share. Path-construction operators are gathered into a
 * SubPath whose state is a snapshot taken when the path starts; that state is then updated
 * alongside the running state until a paint operator emits the path. Form invocations recurse into
 * the form's own stream with a fresh state, and each form's result is cached by object id for
 * reuse. Visit or VisitForm must run first, because Reset creates the collections that Elements,
 * SuppressUpdate and ResumeUpdate read.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    /// <summary>
    /// Provides functions to get paths and images from PDF.
    /// </summary>
    public class GraphicsAbsorber : IDisposable
    {
        /// <summary>
        /// Initializes new instance.
        /// </summary>
        public GraphicsAbsorber()
        {
        }

        /// <summary>
        /// Current transformation matrix Defined in PDF spec.
        /// </summary>
        internal Matrix currentMatrix;

        /// <summary>
        /// Visits every element of XForm, paths, images etc.
        /// </summary>
        /// <param name="form">XForm to visit.</param>
        /// <param name="matrix">Matrix.</param>
        /// <param name="page">Page that contains XForm.</param>
        internal void VisitForm(XForm form, Matrix matrix, Page page)
        {
            // Reset replaces every collection from a previous visit, so earlier Elements are
            // dropped, not disposed.
            Reset();
            // Unlike Visit, the starting matrix comes from the caller, not from the page's
            // rotation.
            currentMatrix = matrix;
            // Registered so that SuppressUpdate and ResumeUpdate reach this stream.
            operatorCollections.Add(form.Contents);

            GraphicState gs = new GraphicState(form.Resources);

            // The starting transform enters the state as a concatenation operator, so it also
            // lands in ClipsAndMatrices and in every path snapshot cloned from gs.
            if (!currentMatrix.IsIdentity())
            {
                gs.ConcatenateMatrix(new ConcatenateMatrix(currentMatrix));
            }

            // The null placement marks a top-level walk, so emitted elements go into elements.
            VisitOperators(gs, form.Contents, form.Resources, page, null);
        }

        /// <summary>
        /// Visits every element of page, paths, images etc.
        /// </summary>
        /// <param name="page">Page.</param>
        public void Visit(Page page)
        {
            Reset();
            // Sets currentMatrix from the page's Rotate attribute before the initial state is
            // built.
            InitializeMatrix(page);
            operatorCollections.Add(page.Contents);
            GraphicState gs = new GraphicState(page.Resources);
            if (!currentMatrix.IsIdentity())
            {
                gs.ConcatenateMatrix(new ConcatenateMatrix(currentMatrix));
            }

            VisitOperators(gs, page.Contents, page.Resources, page, null);
        }

        private void InitializeMatrix(Page page)
        {
            int rotation = 0;
            INode2 rotObj = page.PageObject.GetAttributes().GetRotate();
            // Only a numeric Rotate entry is used; a missing, null or non-number entry leaves
            // rotation at 0.
            if (rotObj != null && !rotObj.IsNull() && rotObj.IsNumber())
            {
                rotation += rotObj.AsNumber().ToInt32();
                // Shifts by whole turns in either direction until the value lies from 0 up to, but
                // excluding, AngleMath.ToDegrees(Rotation.on360).
                while (rotation < 0)
                {
                    rotation += AngleMath.ToDegrees(Rotation.on360);
                }

                while (rotation >= AngleMath.ToDegrees(Rotation.on360))
                {
                    rotation -= AngleMath.ToDegrees(Rotation.on360);
                }
            }


            // A rotation of exactly one whole turn normalises to 0 here and gets the default
            // Matrix.
            if (rotation != 0)
            {
                IMetricSeries mediaBox = page.PageObject.GetAttributes().GetMediaBox();
                float width = (float) Math.Max(mediaBox.GetStart(), mediaBox.GetMin());
                float height = (float) Math.Max(mediaBox.GetEnd(), mediaBox.GetMax());
                currentMatrix = new Matrix(MatrixBuilder.CreateRotation(rotation, width, height));
            }
            else
            {
                currentMatrix = new Matrix();
            }
        }

        /// <summary>
        /// Cached xforms.
        /// </summary>
        private Dictionary<int, XFormPlacement> formCache;
        
        /// <summary>
        /// GraphicElementCollection of this GraphicsAbsorber object.
        /// </summary>
        private GraphicElementCollection elements;

        /// <summary>
        /// Path that is being built.
        /// </summary>
        private SubPath currentPath;

        /// <summary>
        /// Visited Operator collections.
        /// </summary>
        private List<OperatorCollection> operatorCollections;
        
        /// <summary>
        /// Stack of graphic states.
        /// </summary>
        private Stack<GraphicState> stateStack;

        /// <summary>
        /// Called at the start of each visit; every collection is replaced, so nothing carries over
        /// between pages or forms.
        /// </summary>
        private void Reset()
        {
            formCache = new Dictionary<int, XFormPlacement>();
            elements = new GraphicElementCollection();
            operatorCollections = new List<OperatorCollection>();
            stateStack = new Stack<GraphicState>();
            currentPath = null;
        }


        private void VisitOperators(GraphicState gs, OperatorCollection ops, Resources resources, Page page,
            XFormPlacement placement)
        {
            int textblock = 0;
            // Depth of the shared stack on entry. A Q may only pop states pushed above it, so a
            // nested form's stream can't restore a state that belongs to its caller.
            int baseDepth = stateStack.Count;
            bool isform = placement != null;
            // FetchOperator is indexed from 1, so the loop runs from 1 to Count inclusive.
            for (int i = 1; i <= ops.Count; ++i)
            {
                Operator _op = ops.FetchOperator(i);
                if (_op == null)
                {
                    // Null entries are skipped entirely, including the AddFormOperator call at the
                    // end of the loop.
                    continue;
                }

                // BT and ET adjust a nesting counter. Everything inside a text block, and BT and
                // ET themselves, is skipped and never reaches AddFormOperator.
                if (_op is BT)
                {
                    textblock++;
                    continue;
                }

                if (_op is ET)
                {
                    textblock--;
                    continue;
                }

                if (textblock != 0)
                {
                    continue;
                }

                string cmd = _op.GetOperatorName();
                if (cmd != null)
                {
                    // Each state-setting branch below records the operator twice. The open path's
                    // own state gets it, so the emitted path reflects changes made while the path
                    // was being built, and the running state gs gets it for later paths.
                    if (cmd == StringTable3.GetString(-1480373608))
                    {
                        if (currentPath != null)
                        {
                            currentPath.GetGraphicState().SetExtGState(_op);
                        }

                        gs.SetExtGState(_op);
                    }
                    else if (cmd == "w")
                    {
                        if (currentPath != null)
                        {
                            currentPath.GetGraphicState().RecordCapStyle(_op);
                        }

                        gs.RecordCapStyle(_op);
                    }
                    else if (cmd == "J")
                    {
                        if (currentPath != null)
                        {
                            currentPath.GetGraphicState().RecordJoinStyle(_op);
                        }

                        gs.RecordJoinStyle(_op);
                    }
                    else if (cmd == "j")
                    {
                        if (currentPath != null)
                        {
                            currentPath.GetGraphicState().RecordMiterLimit(_op);
                        }

                        gs.RecordMiterLimit(_op);
                    }
                    else if (cmd == "M")
                    {
                        if (currentPath != null)
                        {
                            currentPath.GetGraphicState().RecordDashPattern(_op);
                        }

                        gs.RecordDashPattern(_op);
                    }
                    else if (cmd == "d")
                    {
                        if (currentPath != null)
                        {
                            currentPath.GetGraphicState().RecordRenderingIntent(_op);
                        }

                        gs.RecordRenderingIntent(_op);
                    }
                    else if (cmd == StringTable3.GetString(-1480368484))
                    {
                        if (currentPath != null)
                        {
                            currentPath.GetGraphicState().RecordFlatness(_op);
                        }

                        gs.RecordFlatness(_op);
                    }
                    else if (cmd == "i")
                    {
                        if (currentPath != null)
                        {
                            currentPath.GetGraphicState().RecordSmoothness(_op);
                        }

                        gs.RecordSmoothness(_op);
                    }
                    else if (cmd == "q")
                    {
                        // q saves a snapshot and Q restores it. A Q with nothing saved in this
                        // content stream is ignored.
                        stateStack.Push(gs.Clone2());
                    }
                    else if (cmd == "Q")
                    {
                        if (stateStack.Count > baseDepth)
                        {
                            // Replaces only the local running state with the snapshot; the
                            // GraphicState object passed in by the caller is not changed.
                            gs = stateStack.Pop();
                        }
                    }
                    else if (cmd == StringTable3.GetString(-1479930025))
                    {
                        if (currentPath != null)
                        {
                            currentPath.GetGraphicState().ConcatenateMatrix(_op);
                        }

                        gs.ConcatenateMatrix(_op);
                    }
                    else if (cmd == "m" || cmd == StringTable3.GetString(-1480368455))
                    {
                        // The path keeps a clone of gs, so later changes reach it only through the
                        // explicit currentPath updates in the other branches. A path-start
                        // operator while a path is open extends the same SubPath.
                        if (currentPath == null)
                        {
                            GraphicState ogs = gs.Clone2();
                            currentPath = SubPath.CreateHolder(new List<Operator>() {_op}, ogs, ops, page).WithPlacement(placement).Build();
                        }
                        else
                        {
                            currentPath.Operators.Add(_op);
                        }
                    }
                    else if (cmd == "c" || cmd == "h" || cmd == "l" || cmd == "v" || cmd == "y")
                    {
                        currentPath.Operators.Add(_op);
                    }
                    else if (cmd == StringTable3.GetString(-1480035793))
                    {
                        // Recorded only in the running state, not in the open path's state.
                        gs.AddClipOrMatrix(_op);
                    }
                    else if (cmd == "G" || cmd == "K" || cmd == "g" || cmd == "k" ||
                             cmd == StringTable3.GetString(-1479719956) ||
                             cmd == StringTable3.GetString(-1479919381) ||
                             cmd == StringTable3.GetString(-1479743179) ||
                             cmd == StringTable3.GetString(-1480442652) ||
                             cmd == StringTable3.GetString(-1479818571) ||
                             cmd == StringTable3.GetString(-1479720041) ||
                             cmd == StringTable3.GetString(-1479755017) ||
                             cmd == StringTable3.GetString(-1479853803))
                    {
                        // Operators that GetColorSlot doesn't recognise are ignored inside
                        // RecordColorOperator.
                        if (currentPath != null)
                        {
                            currentPath.GetGraphicState().RecordColorOperator(_op);
                        }

                        gs.RecordColorOperator(_op);
                    }
                    else if (IsPaintOperator(cmd))
                    {
                        // A paint operator with no open path has no effect here. Otherwise the
                        // path takes the paint operator, goes to the top-level list or to the
                        // current form's list, and is closed.
                        if (currentPath != null)
                        {
                            currentPath.Operators.Add(_op);
                            if (placement == null)
                            {
                                elements.Add(currentPath);
                            }
                            else
                            {
                                placement.Elements.Add(currentPath);
                            }

                            currentPath = null;
                        }
                    }
                    else if (cmd == "W" || cmd == StringTable3.GetString(-1479677536))
                    {
                        // If the very next operator paints, the path is left open so that the
                        // paint branch emits it. Otherwise the path's operators, plus this one,
                        // become clip operators on gs, and the path is dropped without being
                        // emitted.
                        if (!IsPaintOperator(ops.FetchOperator(i + 1).GetOperatorName()))
                        {
                            foreach (Operator op in currentPath.Operators)
                            {
                                gs.AddClipOrMatrix(op);
                            }

                            gs.AddClipOrMatrix(_op);
                            currentPath = null;
                        }
                    }
                    else if (cmd == "n")
                    {
                        // With an open path, the path is discarded unpainted; without one, the
                        // operator is kept as a clip operator.
                        if (currentPath != null)
                        {
                            currentPath = null;
                        }
                        else
                        {
                            gs.AddClipOrMatrix(_op);
                        }
                    }
                    else if (cmd == StringTable3.GetString(-1480422764))
                    {
                        // VisitXObject treats this operator as a Do and uses its name to find the
                        // form in these resources.
                        VisitXObject(gs, _op, resources, ops, placement, page);
                    }
                }

                // When walking a form's stream, every operator that reaches this point, handled
                // above or not, is appended to the placement's operator list.
                AddFormOperator(_op, placement, isform);
            }
        }


        private void VisitXObject(GraphicState gs, Operator op, Resources resources, OperatorCollection ops,
            XFormPlacement placement, Page page)
        {
            Do idop = op as Do;
            XFormCollection forms = resources.Forms;
            // A missing form collection or an unknown name returns without adding any element.
            if (forms == null)
            {
                return;
            }

            if (!forms.HasForm(idop.Name))
            {
                return;
            }

            XForm form = forms[idop.Name];

            // A form already visited in this pass is not walked again. The new placement reuses
            // the cached placement's elements and operators, with its own snapshot of the current
            // state.
            if (formCache.ContainsKey(form.FormObject.GetObjectId()))
            {
                XFormPlacement fp1 = XFormPlacement.CreateBuilder(form, idop, gs.Clone2(), ops, page).WithParent(placement).WithElements(formCache[form.FormObject.GetObjectId()].Elements, true).WithOperators(formCache[form.FormObject.GetObjectId()].GetOperators()).Build();
                if (placement == null)
                {
                    elements.Add(fp1);
                }
                else
                {
                    placement.Elements.Add(fp1);
                }

                return;
            }

            // The placement records a snapshot of the caller's state, while the form's stream
            // starts from a fresh GraphicState over the form's own resources.
            XFormPlacement fp = XFormPlacement.CreateBuilder(form, idop, gs.Clone2(), ops, page).WithParent(placement).Build();
            GraphicState graphicsState = new GraphicState(form.Resources);
            // The pushed clone raises the stack depth, so the nested call's baseDepth sits above
            // it and that stream's Q operators can't pop it; it is popped once the stream is done.
            stateStack.Push(graphicsState.Clone2());
            VisitOperators(graphicsState, form.Contents, form.Resources, page, fp);
            stateStack.Pop();
            // The placement is attached only after its stream has been walked, so its elements are
            // already filled.
            if (placement != null)
            {
                placement.Elements.Add(fp);
            }
            else
            {
                elements.Add(fp);
            }

            // Registered only on the first visit; reuses from the cache add nothing here.
            operatorCollections.Add(form.Contents);
            // Cached after the walk, keyed by the form object's id; the ContainsKey check above
            // keeps the key unique.
            formCache.Add(form.FormObject.GetObjectId(), fp);
        }

        private void AddFormOperator(Operator op, XFormPlacement placement, bool isform)
        {
            // isform is true exactly when placement is non-null, so placement is set whenever it
            // is dereferenced here.
            if (isform)
            {
                placement.GetOperators().Add(op);
            }
        }

        /// <summary>
        /// Suppresses updating of all related OperatorCollections.
        /// </summary>
        public void SuppressUpdate()
        {
            // operatorCollections exists only after Visit or VisitForm, and holds the page or form
            // stream plus each form stream walked for the first time.
            for (int i = 0; i < operatorCollections.Count; i++)
            {
                operatorCollections[i].SuppressUpdate();
            }
        }

        /// <summary>
        /// Resumes updating of all related OperatorCollections.
        /// </summary>
        public void ResumeUpdate()
        {
            for (int i = 0; i < operatorCollections.Count; i++)
            {
                operatorCollections[i].ResumeUpdate();
            }
        }

        internal static bool IsPaintOperator(string operatorName)
        {
            // A null name matches no case and fails the null check below, so the result is false.
            switch (operatorName)
            {
                case "B":
                case "F":
                case "S":
                case "b":
                case "f":
                case "s":
                    return true;
            }

            return operatorName != null &&
                   (operatorName == StringTable3.GetString(-1479679328) ||
                    operatorName == StringTable3.GetString(-1479703306) ||
                    operatorName == StringTable3.GetString(-1479703327));
        }

        /// <summary>
        /// Returns collection of Elements.
        /// </summary>
        public GraphicElementCollection Elements
        {
            // Null before the first visit and after Dispose.
            get { return elements; }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        private bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            // Guarded by disposed, so repeated calls do nothing; when disposing is false, the
            // elements are left as they are.
            if (disposed)
                return;
            if (disposing && elements != null)
            {
                // Each element is disposed before the collection is cleared and released.
                foreach (GraphicElement element in elements)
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
