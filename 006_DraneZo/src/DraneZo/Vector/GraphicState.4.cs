using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
namespace DraneZo.Vector
{
    /// <summary>
    /// Represents the graphic state of a visited PDF document.
    /// </summary>
    public class GraphicState
    {
        /// <summary>
        /// Keyed by operator category, so each slot holds only the latest operator of that kind.
        /// Keys are 1 fill colour space, 2 stroke colour space, 3 fill colour, 4 stroke colour, 5
        /// extended state, 6 line width, 7 cap, 8 join, 9 miter limit, 10 dash, 11 flatness and 12
        /// rendering intent.
        /// </summary>
        private SortedDictionary<byte, Operator> colorsAndStyles = new SortedDictionary<byte, Operator>();
        /// <summary>
        /// Stays null until the first clip or matrix operator arrives, so readers of
        /// ClipsAndMatrices must handle null.
        /// </summary>
        private List<Operator> clipsAndMatrices;
        private Matrix matrix = new Matrix();
        private readonly bool extendedState;
        private readonly StateTracker tracker;
        /// <summary>
        /// Every recorded operator in arrival order, including those later replaced in
        /// ColorsAndStyles.
        /// </summary>
        private List<Operator> operators;
        private readonly Resources resources;

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicState"/> class.
        /// </summary>
        /// <param name="resources">The resources.</param>
        internal GraphicState(Resources resources)
        {
            SetOperators(new List<Operator>());
            this.resources = resources;
            // The tracker is built only when extendedState is set. Every tracker call in this
            // class is guarded by the same flag.
            if (extendedState)
            {
                tracker = new StateTracker(GetDefaultColorSpace(),
                    resources.hhzf().GetChildren(),
                    GetResources());
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicState"/> class.
        /// </summary>
        /// <param name="resources">The resources.</param>
        /// <param name="vs">The state tracker.</param>
        internal GraphicState(Resources resources, StateTracker vs)
        {
            SetOperators(new List<Operator>());
            this.resources = resources;
            tracker = vs;
        }

        internal StateTracker GetTracker()
        {
            return tracker;
        }

        internal List<Operator> GetOperators()
        {
            return operators;
        }

        private void SetOperators(List<Operator> operators)
        {
            this.operators = operators;
        }

        internal INamedNodeCollection GetDefaultColorSpace()
        {
            // Unlike GetColorSpaces, this does not check for missing resources, so resources must
            // be non-null here.
            return GetResources().hhzf().__neb76366f37a3b465b4db4450();
        }

        internal INamedNodeCollection GetColorSpaces()
        {
            // A null result lets GetExtGState report no entry instead of failing.
            if (GetResources() == null)
                return null;
            return GetResources().hhzf().__n252a683eab061f81fd486e69();
        }

        /// <summary>
        /// Gets the resources.
        /// </summary>
        /// <returns>The resources.</returns>
        internal Resources GetResources()
        {
            return resources;
        }

        public Matrix Matrix
        {
            set
            {
                matrix = value;
                // The setter, not the field, must be used when the tracker has to see the new
                // matrix.
                if (extendedState)
                {
                    GetTracker().azwh(value);
                }
            }
            get
            {
                return matrix;
            }
        }

        /// <summary>
        /// Gets the list of all clipping paths and transformation matrices that have been applied to the current graphics state.
        /// </summary>
        public List<Operator> ClipsAndMatrices
        {
            get
            {
                return clipsAndMatrices;
            }
        }

        /// <summary>
        /// Gets a sorted dictionary containing all the operators that have been applied to the current graphics state to establish the color and style. The sort is by a key value defined for each type of operator.
        /// </summary>
        public SortedDictionary<byte, Operator> ColorsAndStyles
        {
            get
            {
                return colorsAndStyles;
            }
        }

        /// <summary>
        /// Creates a deep copy of the <see cref="GraphicState"/> with its properties.
        /// </summary>
        /// <returns>a new object that is a deep copy of the current instance.</returns>
        internal GraphicState Clone2()
        {
            GraphicState gs = null;
            if (extendedState)
            {
                // The tracker is cloned so the copy and the original track state independently.
                gs = new GraphicState(GetResources(),
                        (StateTracker)GetTracker().Clone());
            }
            else
            {
                gs = new GraphicState(GetResources());
            }

            gs.colorsAndStyles = new SortedDictionary<byte, Operator>(colorsAndStyles);

            foreach (var o in GetOperators())
            {
                gs.GetOperators().Add(o);
            }

            // The matrix is copied only when Matrix.hguf() is false. Otherwise the copy keeps the
            // Matrix its own field initialiser created.
            if (Matrix.hguf() == false)
            {
                gs.Matrix = new Matrix(Matrix.A, Matrix.B, Matrix.C, Matrix.D,
                        Matrix.E, Matrix.F);
            }

            // A null source list leaves the copy's list null, which keeps the rule that it is null
            // until the first clip.
            if (clipsAndMatrices != null)
            {
                gs.clipsAndMatrices = new List<Operator>(clipsAndMatrices);
            }

            return gs;
        }

        /// <summary>
        /// Removes all operators in a list up to the most recently saved graphics state for executing the original operators in that state.
        /// </summary>
        /// <param name="operators">The operators.</param>
        internal static void TrimOperators(List<Operator> operators)
        {
            for (var i = operators.Count - 1; i >= 0; --i)
            {
                if (operators[i].__ndbca73ebb866669ab3b36962() == OperatorKind.ggty)
                {
                    operators.RemoveAt(i);
                    break;
                }

                operators.RemoveAt(i);
            }
        }

        /// <summary>
        /// Processes the specified operator.
        /// </summary>
        /// <param name="o">The operator.</param>
        internal void RecordColor(Operator o)
        {
            var i = GetStateKey(o);

            // Key 0 means the operator sets neither a colour nor a colour space. Such an operator
            // is kept neither in the operator list nor in ColorsAndStyles.
            if (i != 0)
            {
                GetOperators().Add(o);
                colorsAndStyles[i] = o;

                if (extendedState)
                {
                    GetTracker().azwk(o);
                }
            }
        }

        /// <summary>
        /// Gets the key of the <see cref="ColorsAndStyles"/> entry for the specified operator.
        /// </summary>
        /// <param name="o">The operator.</param>
        /// <returns>The key, or 0 if the operator sets no color.</returns>
        private static byte GetStateKey(Operator o)
        {
            if (IsStrokeColor(o))
                return 4;

            if (IsFillColor(o))
                return 3;

            if (o is SetColorSpace)
                return 1;

            if (o is SetColorSpaceStroke)
                return 2;

            return 0;
        }

        /// <summary>
        /// Processes the cm operator.
        /// </summary>
        /// <param name="o">The Operator.</param>
        internal void ConcatenateMatrix(Operator o)
        {
            // The cm operator also goes into the clip list, so transforms keep their order
            // relative to clips.
            AddClipOperator(o);
            // The result goes through the Matrix setter so that the tracker sees it in extended
            // mode.
            if (Matrix != null)
            {
                Matrix = Matrix.hgul(((ConcatenateMatrix)o).Matrix);
            }
            else
            {
                Matrix = new Matrix(((ConcatenateMatrix)o).Matrix);
            }
        }

        private static bool IsStrokeColor(Operator o)
        {
            return o is SetRGBColorStroke
                    || o is SetCMYKColorStroke
                    || o is SetGrayStroke
                    || o is SetColorStroke
                    || o is SetAdvancedColorStroke;
        }

        private static bool IsFillColor(Operator o)
        {
            return o is SetRGBColor
                    || o is SetCMYKColor
                    || o is SetGray
                    || o is SetColor
                    || o is SetAdvancedColor;
        }

        /// <summary>
        /// Adds the specified operator to the list of all operators saved for each graphic state and to the clip list,
        /// and to the state tracker if the extended state is enabled.
        /// </summary>
        /// <param name="value">The operator to write out.</param>
        internal void AddClipOperator(Operator value)
        {
            // Clip operators are recorded both in the general operator list and in the clip list.
            GetOperators().Add(value);

            if (clipsAndMatrices == null)
            {
                clipsAndMatrices = new List<Operator>();
            }

            clipsAndMatrices.Add(value);

            if (extendedState)
            {
                GetTracker().azwi(value);
            }
        }

        /// <summary>
        /// Adds the specified operator to the list of <see cref="ColorsAndStyles"/> under the key 0x05.
        /// </summary>
        /// <param name="o">The graphic state operator.</param>
        internal void RecordExtGState(Operator o)
        {
            GetOperators().Add(o);
            colorsAndStyles[5] = o;
            // Only GS operators are looked up in the resources. Any other operator is still stored
            // under key 5, just without a lookup.
            if (o is GS)
            {
                var gs = o as GS;
                var extGState = GetExtGState(gs.Name);
                if (extGState != null)
                {
                    var state = FontLoader.aprx(extGState);
                    // The loaded state is used only by the tracker.
                    if (extendedState)
                    {
                        GetTracker().azwj(state);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the specified operator to the list of <see cref="ColorsAndStyles"/> under the key 0x06.
        /// </summary>
        /// <param name="o">The graphic state operator.</param>
        internal void RecordLineWidth(Operator o)
        {
            GetOperators().Add(o);
            colorsAndStyles[6] = o;
        }

        /// <summary>
        /// Adds the specified operator to the list of <see cref="ColorsAndStyles"/> under the key 0x07.
        /// </summary>
        /// <param name="o">The graphic state operator.</param>
        internal void RecordLineCap(Operator o)
        {
            GetOperators().Add(o);
            colorsAndStyles[7] = o;
        }

        /// <summary>
        /// Adds the specified operator to the list of <see cref="ColorsAndStyles"/> under the key 0x08.
        /// </summary>
        /// <param name="o">The graphic state operator.</param>
        internal void RecordLineJoin(Operator o)
        {
            GetOperators().Add(o);
            colorsAndStyles[8] = o;
        }

        /// <summary>
        /// Adds the specified operator to the list of <see cref="ColorsAndStyles"/> under the key 0x09.
        /// </summary>
        /// <param name="o">The graphic state operator.</param>
        internal void RecordMiterLimit(Operator o)
        {
            GetOperators().Add(o);
            colorsAndStyles[9] = o;
        }

        /// <summary>
        /// Adds the specified operator to the list of <see cref="ColorsAndStyles"/> under the key 0x0A.
        /// </summary>
        /// <param name="o">The graphic state operator.</param>
        internal void RecordDashPattern(Operator o)
        {
            GetOperators().Add(o);
            colorsAndStyles[10] = o;
        }

        /// <summary>
        /// Adds the specified operator to the list of <see cref="ColorsAndStyles"/> under the key 0x0B.
        /// </summary>
        /// <param name="o">The graphic state operator.</param>
        internal void RecordFlatness(Operator o)
        {
            GetOperators().Add(o);
            colorsAndStyles[11] = o;
        }

        /// <summary>
        /// Adds the specified operator to the list of <see cref="ColorsAndStyles"/> under the key 0x0C.
        /// </summary>
        /// <param name="o">The graphic state operator.</param>
        internal void RecordRenderingIntent(Operator o)
        {
            GetOperators().Add(o);
            colorsAndStyles[12] = o;
        }
        /// <summary>
        /// Returns null when there are no resources, when the name has no entry, or when the
        /// entry's IsDirty() is true.
        /// </summary>
        private INamedNodeCollection GetExtGState(string name)
        {
            if (GetColorSpaces() == null)
                return null;
            var extGState = GetColorSpaces()[name];
            if (extGState == null || extGState.IsDirty())
                return null;
            return extGState.GetOwner2();
        }
    }
}
