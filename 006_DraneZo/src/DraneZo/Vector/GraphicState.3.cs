/*
 * Accumulates the graphics state that applies at a point in a content stream while
 * GraphicsAbsorber walks it. Every recorded operator is appended to one ordered operator list.
 * Clipping and matrix operators are also kept in ClipsAndMatrices, and color and style operators
 * in ColorsAndStyles under a fixed byte slot, so a later operator of the same kind replaces the
 * earlier one. Matrix holds the transform composed from concatenation operators. Clone2 produces
 * independent snapshots for saved states and for paths, and when trackState is set each change is
 * also forwarded to a StateTracker.
 */
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents graphics state of PDF graphics.
    /// </summary>
    public class GraphicState
    {
        /// <summary>
        /// Matrix that specifies how get from parent's coordinate space to coordinate space of this GraphicState.
        /// </summary>
        private Matrix matrix = new Matrix();


        /// <summary>
        /// Created lazily by the first AddClipOrMatrix, so it stays null, and ClipsAndMatrices
        /// returns null, for a state that never saw a clip or matrix operator.
        /// </summary>
        private List<Operator> clipsAndMatrices;


        /// <summary>
        /// Clipping and matrix operators.
        /// </summary>
        public List<Operator> ClipsAndMatrices
        {
            get { return clipsAndMatrices; }
        }
        
        /// <summary>
        /// Colors and styles.
        /// </summary>
        private SortedDictionary<byte, Operator> colorsAndStyles = new SortedDictionary<byte, Operator>();

        
        /// <summary>
        /// Colors and styles.
        /// </summary>
        public SortedDictionary<byte, Operator> ColorsAndStyles
        {
            // Keys are the slots from GetColorSlot (1 to 4) and the fixed slots 5 to 12 used by
            // the Record methods; since this is a SortedDictionary, enumeration runs in slot
            // order, not in the order the operators arrived.
            get { return colorsAndStyles; }
        }

        /// <summary>
        /// Guards every StateTracker call; when it is false the first constructor leaves
        /// stateTracker null, so the tracker must not be touched.
        /// </summary>
        private readonly bool trackState;
        private readonly StateTracker stateTracker;
        /// <summary>
        /// Every operator recorded into this state, in arrival order; Clone2 copies its entries
        /// into the copy's own list, so snapshots don't share it.
        /// </summary>
        private List<Operator> operatorList;


        /// <summary>
        /// Resources the state was built for; ExtGState lookups and Clone2 both go through it.
        /// </summary>
        private readonly Resources ownerResources;

        /// <summary>
        /// Matrix that specifies how get from parent's coordinate space to coordinate space of this GraphicState.
        /// </summary>
        public Matrix Matrix
        {
            get { return matrix; }
            set
            {
                // The property, unlike the field, forwards to the tracker, which is why
                // ConcatenateMatrix and Clone2 assign through it.
                matrix = value;
                if (trackState)
                {
                    GetStateTracker().SetMatrix(value);
                }
            }
        }


        /// <summary>
        /// Initializes new instance.
        /// </summary>
        /// <param name="resources">PDF resources.</param>
        internal GraphicState(Resources resources)
        {
            SetOperators(new List<Operator>());
            // Must be set before the tracker is built below, because GetExtGStateDictionary and
            // GetResources read this field.
            ownerResources = resources;
            if (trackState)
            {
                stateTracker = new StateTracker(GetExtGStateDictionary(), resources.GetContext().Resources(), GetResources());
            }
        }

        internal List<Operator> GetOperators()
        {
            return operatorList;
        }

        private void SetOperators(List<Operator> value)
        {
            operatorList = value;
        }

        /// <summary>
        /// Used by Clone2 so the copy gets a cloned tracker instead of a new one built from the
        /// resources.
        /// </summary>
        internal GraphicState(Resources resources, StateTracker renderService)
        {
            SetOperators(new List<Operator>());
            ownerResources = resources;
            stateTracker = renderService;
        }

        internal StateTracker GetStateTracker()
        {
            return stateTracker;
        }


        /// <summary>
        /// Unlike TryGetExtGStateDictionary, this does not check for missing resources, and it
        /// calls ExtGStates rather than ExtGStatesOrNull.
        /// </summary>
        internal INameValueMap GetExtGStateDictionary()
        {
            {
                return GetResources().GetContext().ExtGStates();
            }
        }

        /// <summary>
        /// Returns null when the state has no resources or when the context reports no ExtGState
        /// map.
        /// </summary>
        internal INameValueMap TryGetExtGStateDictionary()
        {
            {
                if (GetResources() == null)
                {
                    return null;
                }
                return GetResources().GetContext().ExtGStatesOrNull();
            }
        }

        internal Resources GetResources()
        {
            return ownerResources;
        }

        /// <summary>
        /// Creates a copy of the GraphicState instance.
        /// </summary>
        /// <returns>GraphicState copy.</returns>
        internal GraphicState Clone2()
        {
            GraphicState gs = null;
            if (trackState)
            {
                // The tracker is cloned so that changes made through the copy don't reach this
                // state's tracker.
                gs = new GraphicState(GetResources(), (StateTracker) GetStateTracker().Clone());
            }
            else
            {
                gs = new GraphicState(GetResources());
            }

            // New dictionary holding the same Operator references; replacing a slot in the copy
            // leaves the original's slot untouched.
            gs.colorsAndStyles = new SortedDictionary<byte, Operator>(colorsAndStyles);

            foreach (Operator op in GetOperators())
            {
                gs.GetOperators().Add(op);
            }

            // The copy starts with its constructor's default Matrix, so only a non-identity matrix
            // is copied, rebuilt from its six components so the two states hold separate Matrix
            // instances.
            if (!Matrix.IsIdentity())
            {
                gs.Matrix = new Matrix(Matrix.A, Matrix.B, Matrix.C, Matrix.D, Matrix.E, Matrix.F);
            }

            // A null list stays null, so the copy also creates its list lazily.
            if (clipsAndMatrices != null)
            {
                gs.clipsAndMatrices = new List<Operator>(clipsAndMatrices);
            }

            return gs;
        }

        /// <summary>
        /// Removes operators from the end back to and including the last SaveState operator, e.g.
        /// [SaveState, A, SaveState, B, C] becomes [SaveState, A]; with no SaveState present the
        /// whole list is emptied.
        /// </summary>
        internal static void TrimOperators(List<Operator> operators)
        {
            {
                for (int i = operators.Count - 1; i >= 0; i--)
                {
                    if (operators[i].GetOperatorName() == OperatorNames.SaveState)
                    {
                        operators.RemoveAt(i);
                        return;
                    }

                    operators.RemoveAt(i);
                }
            }
        }


        internal void RecordColorOperator(Operator op)
        {
            // Slot 0 means the operator is not a color operator; it is then dropped without
            // touching the operator list or the slots.
            byte num = GetColorSlot(op);
            if (num != 0)
            {
                GetOperators().Add(op);
                colorsAndStyles[num] = op;
                if (trackState)
                {
                    GetStateTracker().ApplyColor(op);
                }
            }
        }

        /// <summary>
        /// Stroke colors map to 4, fill colors to 3, SetColorSpace to 1 and SetColorSpaceStroke to
        /// 2, and anything else to 0. Because ColorsAndStyles is sorted, color spaces enumerate
        /// before the colors set in them.
        /// </summary>
        private static byte GetColorSlot(Operator op)
        {
            if (IsStrokeColor(op))
            {
                return 4;
            }

            if (IsFillColor(op))
            {
                return 3;
            }

            if (op is SetColorSpace)
            {
                return 1;
            }

            if (op is SetColorSpaceStroke)
            {
                return 2;
            }

            return 0;
        }

        /// <summary>
        /// op must be a ConcatenateMatrix, because the as-casts below yield null for any other type
        /// and reading Matrix would then throw. The operator is recorded as a clip or matrix
        /// operator first, then composed onto the current Matrix.
        /// </summary>
        internal void ConcatenateMatrix(Operator op)
        {
            AddClipOrMatrix(op);
            // The field starts non-null, but the setter accepts null; in that case the operand
            // matrix is copied instead of composed.
            if (Matrix != null)
            {
                Matrix = Matrix.Concat((op as ConcatenateMatrix).Matrix);
            }
            else
            {
                Matrix = new Matrix((op as ConcatenateMatrix).Matrix);
            }
        }

        private static bool IsStrokeColor(Operator op)
        {
            if (!(op is SetRGBColorStroke) && !(op is SetCMYKColorStroke) && !(op is SetGrayStroke) &&
                !(op is SetColorStroke) && !(op is SetAdvancedColorStroke))
            {
                return false;
            }

            return true;
        }

        private static bool IsFillColor(Operator op)
        {
            if (!(op is SetRGBColor) && !(op is SetCMYKColor) && !(op is SetGray) && !(op is SetColor) &&
                !(op is SetAdvancedColor))
            {
                return false;
            }

            return true;
        }

        internal void AddClipOrMatrix(Operator op)
        {
            GetOperators().Add(op);
            if (clipsAndMatrices == null)
            {
                clipsAndMatrices = new List<Operator>();
            }

            clipsAndMatrices.Add(op);
            if (trackState)
            {
                GetStateTracker().ApplyClipOrMatrix(op);
            }
        }


        /// <summary>
        /// Every operator is stored in slot 5, whatever its type; only a GS operator also has its
        /// named dictionary resolved, and that result is used only by the tracker.
        /// </summary>
        internal void SetExtGState(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[5] = op;
            if (op is GS g)
            {
                INameValueMap extGState = LookupExtGState(g.Name);
                if (extGState != null)
                {
                    IResourceDictionary dictionary = FontFactory.CreateResourceDictionary(extGState);
                    if (trackState)
                    {
                        GetStateTracker().ApplyExtGState(dictionary);
                    }
                }
            }
        }

        /// <summary>
        /// Slots 6 to 12 are each fixed to one Record method; a repeated call overwrites its slot,
        /// while every call still appends to the operator list.
        /// </summary>
        internal void RecordCapStyle(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[6] = op;
        }


        internal void RecordJoinStyle(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[7] = op;
        }


        internal void RecordMiterLimit(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[8] = op;
        }


        internal void RecordDashPattern(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[9] = op;
        }


        internal void RecordRenderingIntent(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[10] = op;
        }

        internal void RecordFlatness(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[11] = op;
        }

        internal void RecordSmoothness(Operator op)
        {
            GetOperators().Add(op);
            colorsAndStyles[12] = op;
        }

        /// <summary>
        /// Returns null when the resources or the ExtGState map are missing, when the name has no
        /// entry, or when the entry is a null object.
        /// </summary>
        private INameValueMap LookupExtGState(string name)
        {
            if (TryGetExtGStateDictionary() == null)
            {
                return null;
            }

            INode2 obj = TryGetExtGStateDictionary()[name];
            if (obj == null || obj.IsNull())
            {
                return null;
            }

            return obj.AsDictionary();
        }
    }
}
