/*
 * Tracks the graphics state seen while walking content operators: every applied operator in order,
 * the clip and matrix operators, the newest colour or style operator per numbered slot, and the
 * current matrix. The absorber calls the Apply and ConcatenateMatrix methods as operators arrive.
 * It calls Clone2 to take a snapshot on a save and when a path or form begins, so later changes
 * don't reach the snapshot. GetColorKey sorts colour operators into slots, while each other style
 * kind goes to the fixed key of its Apply method.
 */
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    /// <summary>
    /// Provides access to states of graphic object on the time of visiting.
	/// </summary>
    public class GraphicState
    {
        /// <summary>
        /// Created on the first AddClipOrMatrix call, so it and ClipsAndMatrices stay null for a
        /// state that has seen no clip or matrix operator.
        /// </summary>
        private List<Operator> clipsAndMatrices = null;
        /// <summary>
        /// Slot key to the latest operator of that kind: 1 and 2 colour spaces, 3 fill colour, 4
        /// stroke colour, 5 ExtGState, 6 to 12 the ApplyStyle methods. A later operator replaces
        /// the earlier one in its slot, and the sorted dictionary enumerates slots in ascending key
        /// order.
        /// </summary>
        private SortedDictionary<byte, Operator> colorsAndStyles = new SortedDictionary<byte, Operator>();
        private Matrix matrix = new Matrix();
        private readonly bool isRecording = false;
        private readonly GraphicsState2 recorder = null;
        /// <summary>
        /// Every operator applied to this state, in arrival order; Clone2 copies it so each
        /// snapshot keeps its own history.
        /// </summary>
        private List<Operator> operators = null;
        private readonly Resources resources;

        /// <summary>
        /// Starts with an empty operator list; the recorder is built from the font dictionary and
        /// resources only when recording.
        /// </summary>
        internal GraphicState(Resources resources)
        {
            SetOperators(new List<Operator>());
            this.resources = resources;
            if (isRecording)
                recorder = new GraphicsState2(GetFontDictionary(), resources.hknx().__nc5825a50a02961b3892fcc36(), GetResources());
        }

        /// <summary>
        /// Used by Clone2 so that a clone takes the given recorder instead of building a new one.
        /// </summary>
        internal GraphicState(Resources resources, GraphicsState2 state)
        {
            SetOperators(new List<Operator>());
            this.resources = resources;
            recorder = state;
        }

        internal GraphicsState2 GetRecorder() { return recorder; }
        internal List<Operator> GetOperators() { return operators; }
        private void SetOperators(List<Operator> value) { this.operators = value; }

        internal INamedValueMap GetFontDictionary()
        {
            return GetResources().hknx().__n7bb28a4e6324f71e8755b96e();
        }

        /// <summary>
        /// Returns null when there are no resources, which GetExtGState relies on.
        /// </summary>
        internal INamedValueMap GetExtGStates()
        {
            if (GetResources() == null)
                return null;
            return GetResources().hknx().__nd80414878970eda9111b92e2();
        }

        internal Resources GetResources() { return resources; }

        /// <summary>
        /// Gets or sets the current matrix.
        ///  </summary>
        public Matrix Matrix
        {
            get { return matrix; }
            set {
                matrix = value;
                if (isRecording) GetRecorder().ApplyTransform(value);
            }
        }

        /// <summary>
        /// Gets a collection of clips and matrices of graphic objects.
        /// </summary>
        public List<Operator> ClipsAndMatrices { get { return clipsAndMatrices; } }

        /// <summary>
        /// Gets a collection of colors and styles of graphic objects.
        /// </summary>
        public SortedDictionary<byte, Operator> ColorsAndStyles { get { return colorsAndStyles; } }

        /// <summary>
        /// Builds an independent snapshot. A new dictionary and new lists hold the same operator
        /// objects. The matrix is rebuilt from its six components unless hjin() reports true, in
        /// which case the clone keeps its freshly constructed Matrix. clipsAndMatrices stays null
        /// in the clone if it is null here.
        /// </summary>
        internal GraphicState Clone2()
        {
            GraphicState state = null;
            if (isRecording)
                state = new GraphicState(GetResources(), ((GraphicsState2)GetRecorder().Clone()));
            else
                state = new GraphicState(GetResources());
            state.colorsAndStyles = new SortedDictionary<byte, Operator>(colorsAndStyles);
            foreach (Operator op in this.GetOperators())
            {
                state.GetOperators().Add(op);
            }

            if (!this.Matrix.hjin())
                state.Matrix = new Matrix(this.Matrix.A, this.Matrix.B, this.Matrix.C, this.Matrix.D, this.Matrix.E, this.Matrix.F);

            if (clipsAndMatrices != null)
                state.clipsAndMatrices = new List<Operator>(clipsAndMatrices);


            return state;
        }

        /// <summary>
        /// Removes operators from the end backwards, up to and including the last one whose name
        /// equals StringResources.StringResource24. If none matches, the list is emptied; an empty
        /// list is left unchanged.
        /// </summary>
        internal static void TrimOperators(List<Operator> operators)
        {
            for (int opi = operators.Count - 1; opi >= 0; opi--)
            {
                if (operators[opi].__nff2cd8c273affb2254417c3c() == StringResources.StringResource24)
                {
                    operators.RemoveAt(opi);
                    break;
                }
                else
                {
                    operators.RemoveAt(opi);
                    continue;
                }
            }
        }

        /// <summary>
        /// Operators for which GetColorKey returns 0 are dropped entirely, neither listed nor
        /// stored.
        /// </summary>
        internal void ApplyColorOperator(Operator op)
        {
            byte key = GetColorKey(op);
            if (key != 0)
            {
                GetOperators().Add(op);
                colorsAndStyles[key] = op;
                if (isRecording)
                    GetRecorder().ApplyColorOperator(op);
            }
        }

        /// <summary>
        /// Stroke classes are tested first, then fill classes, then the two colour-space classes;
        /// for example, a SetCMYKColorStroke yields 4, a SetGray yields 3 and anything else yields
        /// 0.
        /// </summary>
        private static byte GetColorKey(Operator op)
        {
            if (IsStrokeColor(op))
                return 4;
            if (IsFillColor(op))
                return 3;
            if (op is DraneZo.Operators.SetColorSpace)
                return 1;
            if (op is DraneZo.Operators.SetColorSpaceStroke)
                return 2;
            return 0;
        }

        /// <summary>
        /// Adds the operator to the clip and matrix list, then combines its matrix with the current
        /// one through hjit. If the current matrix has been set to null, a copy of the operator's
        /// matrix becomes current. Callers pass DraneZo.Operators.ConcatenateMatrix instances, and
        /// both branches read their Matrix.
        /// </summary>
        internal void ConcatenateMatrix(Operator op)
        {
			AddClipOrMatrix(op);
            if (this.Matrix != null)
                this.Matrix = this.Matrix.hjit((op as DraneZo.Operators.ConcatenateMatrix).Matrix);
            else
                this.Matrix = new Matrix((op as DraneZo.Operators.ConcatenateMatrix).Matrix);
        }

        private static bool IsStrokeColor(Operator op)
        {
            if ((op is DraneZo.Operators.SetRGBColorStroke) ||
                (op is DraneZo.Operators.SetCMYKColorStroke) ||
                (op is DraneZo.Operators.SetGrayStroke) ||
                (op is DraneZo.Operators.SetColorStroke) ||
                (op is DraneZo.Operators.SetAdvancedColorStroke))
                return true;
            return false;
        }

        private static bool IsFillColor(Operator op)
        {
            if ((op is DraneZo.Operators.SetRGBColor) ||
                (op is DraneZo.Operators.SetCMYKColor) ||
                (op is DraneZo.Operators.SetGray) ||
                (op is DraneZo.Operators.SetColor) ||
                (op is DraneZo.Operators.SetAdvancedColor))
                return true;
            return false;
        }

        /// <summary>
        /// Records the operator both in the full list and in the lazily created clip and matrix
        /// list.
        /// </summary>
        internal void AddClipOrMatrix(Operator op)
        {
            GetOperators().Add(op);
            if (clipsAndMatrices == null)
                clipsAndMatrices = new List<Operator>();
            clipsAndMatrices.Add(op);
            if (isRecording) GetRecorder().RecordOperator(op);
        }

        /// <summary>
        /// Any operator passed here is stored in slot 5. Only a GS operator triggers a lookup of
        /// its named entry, which PdfObjectFactory.CreatePattern wraps and which goes to the
        /// recorder when recording.
        /// </summary>
        internal void ApplyExtGState(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[(byte)5] = op;

            if (op is DraneZo.Operators.GS)
            {
                DraneZo.Operators.GS gs = op as DraneZo.Operators.GS;
                INamedValueMap exsi = GetExtGState(gs.Name);
                if (exsi != null)
                {
                    IPropertyBag ext = PdfObjectFactory.CreatePattern(exsi);
                    if (isRecording) GetRecorder().ApplyGraphicsStateParameters(ext);
                }
            }
        }

        /// <summary>
        /// Each ApplyStyleN records the operator and keeps it as the latest in slot N; the absorber
        /// maps operator names to these methods.
        /// </summary>
        internal void ApplyStyle6(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[(byte)6] = op;
        }

        internal void ApplyStyle7(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[(byte)7] = op;
        }

        internal void ApplyStyle8(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[(byte)8] = op;
        }

        internal void ApplyStyle9(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[(byte)9] = op;
        }

        internal void ApplyStyle10(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[(byte)10] = op;
        }

        internal void ApplyStyle11(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[(byte)11] = op;
        }

        internal void ApplyStyle12(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[(byte)12] = op;
        }

        /// <summary>
        /// Returns null when the state has no ExtGState map, when the named entry is absent, or
        /// when the entry reports HasFme(); otherwise returns the map obtained from the stream
        /// object.
        /// </summary>
        private INamedValueMap GetExtGState(string name)
        {
            if (GetExtGStates() == null)
                return null;
            IStreamObject dict = (IStreamObject)GetExtGStates()[name];
            if (dict == null || dict.HasFme())
                return null;
            return dict.__na9da9eac0c02df734c1add76();
        }
    }
}
