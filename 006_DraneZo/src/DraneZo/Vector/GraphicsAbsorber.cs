/*
 * Walks the operators of a page, or of a form under a given matrix, and turns them into graphic
 * elements: painted paths built from path operators, and placements of forms invoked from the
 * content. HandleOperators classifies each operator by name through GetOperatorKind. It feeds each
 * one to a running GraphicState, which save and restore push onto and pop from a shared stack, and
 * also to the open path's own state snapshot. HandleForm recurses into forms, caching each parsed
 * form by id and guarding against re-entry. Visit or VisitForm must run before Elements,
 * SuppressUpdate or ResumeUpdate are used, since Reset creates the collections they read.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    /// <summary>
    /// Contains of visitor class supporting access to low level graphics operators and objects.
    /// </summary>
    public class GraphicsAbsorber : IDisposable
    {
        /// <summary>
        /// Classification result of GetOperatorKind. Style6 to Style12 match the GraphicState slots
        /// of the same numbers, and None means the operator only goes to CollectOperator.
        /// </summary>
        private enum OperatorKind
        {
            None,
            ExtGState,
            Style6,
            Style7,
            Style8,
            Style9,
            Style10,
            Style11,
            Style12,
            SaveState,
            RestoreState,
            ConcatenateMatrix,
            BeginPath,
            ExtendPath,
            PaintPath,
            Clip,
            Color,
            ClipOrMatrix,
            EndPath,
            Form
        }

        /// <summary>
        /// Set by InitPageMatrix or VisitForm and, unless hjin() reports true, injected into the
        /// starting state as a ConcatenateMatrix operator.
        /// </summary>
        internal Matrix pageMatrix;
        /// <summary>
        /// Form id to the placement built on its first parse, so later invocations reuse its
        /// elements and operators instead of parsing the form again.
        /// </summary>
        private Dictionary<int, XFormPlacement> formPlacements;
        /// <summary>
        /// Ids of forms whose operators are being parsed right now; a form met again inside itself
        /// is skipped.
        /// </summary>
        private HashSet<int> formsInProgress;
        private GraphicElementCollection elements = null;
        /// <summary>
        /// Path being assembled between a begin-path operator and a painting, clipping or ending
        /// operator; null when no path is open.
        /// </summary>
        private SubPath currentPath = null;
        /// <summary>
        /// Page or form contents walked by the last visit; these are the targets of SuppressUpdate
        /// and ResumeUpdate.
        /// </summary>
        private System.Collections.Generic.List<OperatorCollection> operatorCollections;
        private System.Collections.Generic.Stack<GraphicState> stateStack;
        private bool disposed = false;

        /// <summary>
        /// Derives the page matrix from the rotation value when the object reports HasSm() and not
        /// HasFme(). The value is brought into the range from zero up to one full turn, as given by
        /// RotationToDegrees(Rotation.on360); with a full turn of 360, -90 becomes 270 and 450
        /// becomes 90. A non-zero result builds a rotation matrix from the larger of right and left
        /// and the larger of bottom and top of the page rectangle. A zero result leaves a default
        /// Matrix.
        /// </summary>
        private void InitPageMatrix(Page page)
        {
            IStreamObject contents = page.hjxy.__n5fec31c1d8b52bf0bb64d73d().__nf2e2f4db93e6b8a2ff7bbae1();
            int rotate = 0;
            if (contents != null)
            {
                if (!contents.HasFme())
                {
                    if (contents.HasSm())
                    {
                        rotate += contents.GetSm().__n7796159589c0445f16baeadc();
                        for (; rotate < 0; rotate += PdfUtility.RotationToDegrees(Rotation.on360)) ;
                        for (; rotate >= PdfUtility.RotationToDegrees(Rotation.on360); rotate -= PdfUtility.RotationToDegrees(Rotation.on360)) ;
                    }
                }
            }
            if (rotate != 0)
            {
                IAxisRange pageRect = page.hjxy.__n5fec31c1d8b52bf0bb64d73d().__na0e8332b7515d0a190e12b40();
                float x = (float)Math.Max(pageRect.GetRight(), pageRect.GetLeft());
                float y = (float)Math.Max(pageRect.GetBottom(), pageRect.GetTop());
                pageMatrix = new Matrix(PageRenderer2.RotationMatrixValues(rotate, x, y));
            }
            else
            {
                pageMatrix = new Matrix();
            }
        }

        /// <summary>
        /// Gets a collection of graphic object elements visited by absorber.
        /// </summary>
        public GraphicElementCollection Elements { get { return elements; } }

        /// <summary>
        /// Same flow as Visit, but the caller's matrix replaces the page-derived one and the form's
        /// contents and resources are walked. Elements land in the top-level collection because no
        /// placement is passed.
        /// </summary>
        internal void VisitForm(XForm xform, Matrix ctm, Page page)
        {
            Reset();
            pageMatrix = ctm;
            operatorCollections.Add(xform.Contents);
            GraphicState state = new GraphicState(xform.Resources);
            if (!pageMatrix.hjin())
                state.ConcatenateMatrix(new DraneZo.Operators.ConcatenateMatrix(pageMatrix));
            HandleOperators(state, xform.Contents, xform.Resources, page, null);
        }

        /// <summary>
        /// Visit specified page using all objects.
        /// </summary>
        /// <param name="page">Page for visiting.</param>
        /// <seealso cref="Elements"/>
        public void Visit(Page page)
        {
            // Reset drops the results of any earlier visit before the new walk begins.
            Reset();
            InitPageMatrix(page);
            operatorCollections.Add(page.Contents);
            GraphicState state = new GraphicState(page.Resources);
            if (!pageMatrix.hjin())
                state.ConcatenateMatrix(new DraneZo.Operators.ConcatenateMatrix(pageMatrix));
            HandleOperators(state, page.Contents, page.Resources, page, null);
        }

        /// <summary>
        /// Replaces every per-visit collection and closes any open path, so nothing carries over
        /// between visits.
        /// </summary>
        private void Reset()
        {
            formPlacements = new Dictionary<int, XFormPlacement>();
            formsInProgress = new HashSet<int>();
            elements = new GraphicElementCollection();
            currentPath = null;
            operatorCollections = new System.Collections.Generic.List<OperatorCollection>();
            stateStack = new System.Collections.Generic.Stack<GraphicState>();
        }

        /// <summary>
        /// Walks operators with 1-based indices from 1 to Count. BT and ET, and every operator
        /// between them, are skipped before classification and collection, with textLevel counting
        /// the nesting. Elements go to the top-level collection when placement is null, otherwise
        /// to the placement being parsed. The state parameter is local, so a restore replaces the
        /// state only for this stream's walk.
        /// </summary>
        private void HandleOperators(GraphicState state, OperatorCollection operators, Resources resources, Page page, XFormPlacement placement)
        {
            bool isXForm = placement != null;
            int textLevel = 0;

            for (int i = 1; i <= operators.Count; i++)
            {
                Operator op = operators.__n6e9854708c77523466ad068a(i);
                if (op == null) continue;
                if (op is DraneZo.Operators.BT) { textLevel++; continue; }
                if (op is DraneZo.Operators.ET) { textLevel--; continue; }
                if (textLevel != 0) continue;

                string name = op.__nff2cd8c273affb2254417c3c();
                if (name != null)
                {
                    switch (GetOperatorKind(name))
                    {
                        // Style, colour, ExtGState and matrix operators reach both the open path's
                        // own snapshot and the running state. The path thus reflects changes made
                        // after it began, and later paths start from the updated state.
                        case OperatorKind.ExtGState:
                            if (currentPath != null)
                                currentPath.GetGraphicState().ApplyExtGState(op);
                            state.ApplyExtGState(op);
                            break;
                        case OperatorKind.Style6:
                            if (currentPath != null)
                                currentPath.GetGraphicState().ApplyStyle6(op);
                            state.ApplyStyle6(op);
                            break;
                        case OperatorKind.Style7:
                            if (currentPath != null)
                                currentPath.GetGraphicState().ApplyStyle7(op);
                            state.ApplyStyle7(op);
                            break;
                        case OperatorKind.Style8:
                            if (currentPath != null)
                                currentPath.GetGraphicState().ApplyStyle8(op);
                            state.ApplyStyle8(op);
                            break;
                        case OperatorKind.Style9:
                            if (currentPath != null)
                                currentPath.GetGraphicState().ApplyStyle9(op);
                            state.ApplyStyle9(op);
                            break;
                        case OperatorKind.Style10:
                            if (currentPath != null)
                                currentPath.GetGraphicState().ApplyStyle10(op);
                            state.ApplyStyle10(op);
                            break;
                        case OperatorKind.Style11:
                            if (currentPath != null)
                                currentPath.GetGraphicState().ApplyStyle11(op);
                            state.ApplyStyle11(op);
                            break;
                        case OperatorKind.Style12:
                            if (currentPath != null)
                                currentPath.GetGraphicState().ApplyStyle12(op);
                            state.ApplyStyle12(op);
                            break;
                        // The stack holds snapshots, so changes made after the save don't reach
                        // the pushed copy.
                        case OperatorKind.SaveState:
                            stateStack.Push(state.Clone2());
                            break;
                        // A restore with an empty stack is ignored and the current state stays.
                        case OperatorKind.RestoreState:
                            if (stateStack.TryPop(out GraphicState restored))
                                state = restored;
                            break;
                        case OperatorKind.ConcatenateMatrix:
                            if (currentPath != null)
                                currentPath.GetGraphicState().ConcatenateMatrix(op);
                            state.ConcatenateMatrix(op);
                            break;
                        // The first begin-path operator snapshots the state for the new path;
                        // further ones before painting join the same path as additional subpath
                        // starts.
                        case OperatorKind.BeginPath:
                            if (currentPath == null)
                            {
                                GraphicState pathState = state.Clone2();
                                currentPath = SubPath.CreateHolder(new List<Operator>() { op }, pathState, operators, page).hmqf(placement).hmqg();
                            }
                            else
                                currentPath.Operators.Add(op);
                            break;
                        // A path-extending operator with no open path is ignored for the path but
                        // is still collected below.
                        case OperatorKind.ExtendPath:
                            if (currentPath != null)
                                currentPath.Operators.Add(op);
                            break;
                        // A painting operator completes the path and hands it to the current
                        // element collection; with no open path it does nothing here.
                        case OperatorKind.PaintPath:
                            if (currentPath == null)
                                break;
                            currentPath.Operators.Add(op);
                            if (placement == null)
                                elements.Add(currentPath);
                            else
                                placement.Elements.Add(currentPath);
                            currentPath = null;
                            break;
                        // Looks ahead one operator. When the next one is a painting operator, the
                        // clip leaves the path open so that the painter completes it. Otherwise
                        // the path's operators and the clip go to the clip list and the path is
                        // dropped. For m l l h W n, the W sees n, which isn't painting, so m, l,
                        // l, h and W are added; n then finds no open path and EndPath adds it.
                        case OperatorKind.Clip:
                            Operator nextOp = i < operators.Count ? operators.__n6e9854708c77523466ad068a(i + 1) : null;
                            if (nextOp != null && IsPathPaintOperator(nextOp.__nff2cd8c273affb2254417c3c()))
                                break;
                            if (currentPath != null)
                            {
                                foreach (Operator pathOp in currentPath.Operators)
                                {
                                    state.AddClipOrMatrix(pathOp);
                                }
                            }
                            state.AddClipOrMatrix(op);
                            currentPath = null;
                            break;
                        case OperatorKind.Color:
                            if (currentPath != null)
                                currentPath.GetGraphicState().ApplyColorOperator(op);
                            state.ApplyColorOperator(op);
                            break;
                        case OperatorKind.ClipOrMatrix:
                            state.AddClipOrMatrix(op);
                            break;
                        // An ending operator discards an open path without making it an element;
                        // with no open path, the operator is kept as a clip or matrix operator.
                        case OperatorKind.EndPath:
                            if (currentPath != null)
                            {
                                currentPath = null;
                                break;
                            }
                            state.AddClipOrMatrix(op);
                            break;
                        case OperatorKind.Form:
                            HandleForm(state, op, resources, operators, placement, page);
                            break;
                    }
                }
                // Runs for every non-null operator outside text objects, whatever its kind,
                // including None.
                CollectOperator(op, placement, isXForm);
            }
            // A path still unpainted at the end of the stream is discarded.
            currentPath = null;
        }// HandleOperators

        /// <summary>
        /// Chooses by name length, then by first character. Single-letter names are matched
        /// directly. Two- and three-letter names are compared with strings from StringDecoder2, and
        /// one first letter can test several of them in turn. Anything unmatched, including longer
        /// names, yields None.
        /// </summary>
        private static OperatorKind GetOperatorKind(string name)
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
                            return OperatorKind.PaintPath;
                        case 'G':
                        case 'K':
                        case 'g':
                        case 'k':
                            return OperatorKind.Color;
                        case 'J':
                            return OperatorKind.Style7;
                        case 'M':
                            return OperatorKind.Style9;
                        case 'Q':
                            return OperatorKind.RestoreState;
                        case 'W':
                            return OperatorKind.Clip;
                        case 'c':
                        case 'h':
                        case 'l':
                        case 'v':
                        case 'y':
                            return OperatorKind.ExtendPath;
                        case 'd':
                            return OperatorKind.Style10;
                        case 'i':
                            return OperatorKind.Style12;
                        case 'j':
                            return OperatorKind.Style8;
                        case 'm':
                            return OperatorKind.BeginPath;
                        case 'n':
                            return OperatorKind.EndPath;
                        case 'q':
                            return OperatorKind.SaveState;
                        case 'w':
                            return OperatorKind.Style6;
                    }
                    break;
                case 2:
                    switch (name[0])
                    {
                        case 'B':
                            if (name == StringDecoder2.GetString(1580232410)) return OperatorKind.PaintPath;
                            break;
                        case 'C':
                            if (name == StringDecoder2.GetString(1580271814)) return OperatorKind.Color;
                            break;
                        case 'D':
                            if (name == StringDecoder2.GetString(1581208801)) return OperatorKind.Form;
                            break;
                        case 'R':
                            if (name == StringDecoder2.GetString(1580245669)) return OperatorKind.Color;
                            break;
                        case 'S':
                            if (name == StringDecoder2.GetString(1581197187)) return OperatorKind.Color;
                            break;
                        case 'W':
                            if (name == StringDecoder2.GetString(1580207020)) return OperatorKind.Clip;
                            break;
                        case 'b':
                            if (name == StringDecoder2.GetString(1580232429)) return OperatorKind.PaintPath;
                            break;
                        case 'c':
                            if (name == StringDecoder2.GetString(1580723026)) return OperatorKind.ConcatenateMatrix;
                            if (name == StringDecoder2.GetString(1580719262)) return OperatorKind.Color;
                            break;
                        case 'f':
                            if (name == StringDecoder2.GetString(1580207276)) return OperatorKind.PaintPath;
                            break;
                        case 'g':
                            if (name == StringDecoder2.GetString(1581159429)) return OperatorKind.ExtGState;
                            break;
                        case 'r':
                            if (name == StringDecoder2.GetString(1581178979)) return OperatorKind.Style11;
                            if (name == StringDecoder2.GetString(1581178884)) return OperatorKind.BeginPath;
                            if (name == StringDecoder2.GetString(1580245650)) return OperatorKind.Color;
                            break;
                        case 's':
                            if (name == StringDecoder2.GetString(1580608964)) return OperatorKind.Color;
                            break;
                    }
                    break;
                case 3:
                    switch (name[0])
                    {
                        case 'S':
                            if (name == StringDecoder2.GetString(1580246405)) return OperatorKind.Color;
                            break;
                        case 'a':
                            if (name == StringDecoder2.GetString(1580571993)) return OperatorKind.ClipOrMatrix;
                            break;
                        case 's':
                            if (name == StringDecoder2.GetString(1580652964)) return OperatorKind.Color;
                            break;
                    }
                    break;
            }
            return OperatorKind.None;
        }

        /// <summary>
        /// Does nothing when the resources have no forms or the Do operator's name isn't among
        /// them. A form already parsed gets a new placement, built on the cached placement's
        /// elements and operators with the current state snapshot, without parsing again. On a
        /// first visit, the form's contents are parsed into a new placement with a fresh state from
        /// the form's own resources, and the placement is then recorded.
        /// </summary>
        private void HandleForm(GraphicState state, Operator op, Resources resources, OperatorCollection operators, XFormPlacement placement, Page page)
        {
            XFormCollection forms = resources.Forms;
            if (forms == null)
                return;
            DraneZo.Operators.Do doOp = op as DraneZo.Operators.Do;
            if (!forms.hmtt(doOp.Name))
                return;
            XForm form = forms[doOp.Name];
            XFormPlacement formPlacement;
            if (formPlacements.ContainsKey(form.hmso.__n36ed031f86baed71a7a0b0b7()))
            {
                formPlacement = XFormPlacement.CreateBuilder(form, doOp, state.Clone2(), operators, page).
                    hmrx(placement).
                    hmry(formPlacements[form.hmso.__n36ed031f86baed71a7a0b0b7()].Elements, true).
                    hmrz(formPlacements[form.hmso.__n36ed031f86baed71a7a0b0b7()].GetOperators()).
                    hmsa();
                if (placement == null)
                    elements.Add(formPlacement);
                else
                    placement.Elements.Add(formPlacement);
            }
            else
            {
                int formId = form.hmso.__n36ed031f86baed71a7a0b0b7();
                // Add returns false when this id is already being parsed higher up the recursion,
                // which stops a form that invokes itself directly or through other forms.
                if (!formsInProgress.Add(formId))
                    return;
                formPlacement = XFormPlacement.CreateBuilder(form, doOp, state.Clone2(), operators, page).
                    hmrx(placement).
                    hmsa();
                GraphicState formState = new GraphicState(form.Resources);
                // A snapshot of the fresh state goes on the shared stack while the form runs, and
                // one entry is popped after it returns.
                stateStack.Push(formState.Clone2());
                try
                {
                    HandleOperators(formState, form.Contents, form.Resources, page, formPlacement);
                }
                finally
                {
                    // Clears the in-progress mark even when parsing throws, so a later invocation
                    // isn't mistaken for recursion.
                    formsInProgress.Remove(formId);
                }
                stateStack.TryPop(out _);
                if (placement != null)
                    placement.Elements.Add(formPlacement);
                else
                    elements.Add(formPlacement);
                // Only the contents of first-parsed forms join operatorCollections, so
                // SuppressUpdate reaches each form once. The cache entry is added after parsing,
                // so recursion is caught by formsInProgress rather than by the cache.
                operatorCollections.Add(form.Contents);
                formPlacements.Add(form.hmso.__n36ed031f86baed71a7a0b0b7(), formPlacement);
            }
        }// HandleForm

        /// <summary>
        /// Inside a form placement, each operator is appended to that placement's list; at page
        /// level nothing is collected.
        /// </summary>
        private void CollectOperator(Operator op, XFormPlacement placement, bool isXForm)
        {
            if (isXForm)
                placement.GetOperators().Add(op);
        }

        /// <summary>
        /// Suppress updates of all operator collections to isolate modifications in visitor related operator collections.
        /// </summary>
        /// <remarks><see cref="XFormPlacement"/> has appropriate methods to achieve consistency of visited data if the client edits
        /// visited data with or without suppressing updates of operator collections. But if appropriate methods are still
        /// accessed directly, consistency will be broken. In this case if suppressing updates, then graphics absorber
        /// provides access to original operator collections, client doesn't need to care about consistency when.</remarks>
        /// <see cref="GraphicState"/>
        /// <see cref="GraphicElement"/>
        /// <seealso cref="ResumeUpdate"/>
        public void SuppressUpdate()
        {
            for (int i = 0; i < operatorCollections.Count; i++)
            { operatorCollections[i].SuppressUpdate(); }
        }

        /// <summary>
        /// Resume updates of all operator collections to apply modifications in visitor related operator collections.
        /// </summary>
        /// <remarks>Usually it should be still applied to resume visiting operators after SuppressUpdate executed,
        /// but consistency of visited and original operators into client can't be guaranteed after this method is executed,
        /// it is recommended to reload visitor.
        /// <see cref="GraphicState"/>
        /// <see cref="GraphicElement"/>
        /// <seealso cref="SuppressUpdate"/></remarks>
        public void ResumeUpdate()
        {
            for (int i = 0; i < operatorCollections.Count; i++)
            { operatorCollections[i].ResumeUpdate(); }
        }

        /// <summary>
        /// Matches the same names that GetOperatorKind classifies as PaintPath: the six single
        /// letters, and three two-letter names compared with the same StringDecoder2 keys. A null
        /// or empty name yields false. The clip look-ahead relies on this method, so the two lists
        /// must stay in step.
        /// </summary>
        internal static bool IsPathPaintOperator(string opname)
        {
            if (opname != null && opname.Length > 0)
            {
                switch (opname.Length)
                {
                    case 2:
                        switch (opname[0])
                        {
                            case 'B': if (opname == StringDecoder2.GetString(1580232410)) return true; break;
                            case 'b': if (opname == StringDecoder2.GetString(1580232429)) return true; break;
                            case 'f': if (opname == StringDecoder2.GetString(1580207276)) return true; break;
                        }
                        break;
                    case 1:
                        switch (opname[0])
                        {
                            case 'B':
                            case 'F':
                            case 'S': return true;
                            case 'f':
                            case 's':
                            case 'b': return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Releases all resources used by vector absorber.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">Indicates dispose wrapper object only or unmanaged resources too.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Calls after the first do nothing.
            if (this.disposed)
                return;
            // Elements are disposed only when disposing is true; afterwards Elements returns null
            // until the next visit creates a new collection.
            if (disposing && this.elements != null)
            {
                // free managed resources
                foreach (GraphicElement e in this.elements)
                {
                    e.Dispose();
                }
                elements.Clear();
                elements = null;
            }
            disposed = true;
        }
    }
}
