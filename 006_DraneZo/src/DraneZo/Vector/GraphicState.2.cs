/*
 * Tracks the graphics state that applies while content-stream operators are walked. Each
 * state-changing operator is appended to an ordered operator list and also filed by kind, so
 * ColorsAndStyles holds the latest color, color space, line style, flatness, intent or
 * graphics-state operator. Clip and concatenate-matrix operators collect in ClipsAndMatrices, and
 * concatenate-matrix operators also update the current Matrix. CloneState snapshots all of this so
 * a caller can save a state and later restore it. When isRecording is true, changes are also
 * passed on to the StateRecorder.
 */
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    public class GraphicState
    {
        /// <summary>
        /// Clip and concatenate-matrix operators in the order they were applied; stays null until
        /// AddClipOperator first runs, so readers must allow for null.
        /// </summary>
        private List<Operator> clipsAndMatrices;
        private readonly bool isRecording;
        private readonly StateRecorder recorder;
        /// <summary>
        /// Every operator applied to this state, in order, including ones whose slot in
        /// colorsAndStyles was later overwritten.
        /// </summary>
        private List<Operator> operators;
        private readonly Resources resources;
        /// <summary>
        /// Holds only the latest operator per slot: 1 SetColorSpace, 2 SetColorSpaceStroke, 3 fill
        /// color, 4 stroke color, 5 graphics-state operator, 6 line width, 7 cap, 8 join, 9 miter
        /// limit, 10 dash, 11 rendering intent, 12 flatness. Because the dictionary is sorted,
        /// enumeration yields the color-space slots before the color slots.
        /// </summary>
        private SortedDictionary<byte, Operator> colorsAndStyles = new SortedDictionary<byte, Operator>();
        private Matrix matrix = new Matrix();

        internal GraphicState(Resources resources)
        {
            this.SetOperators(new List<Operator>());
            this.resources = resources;
            // The recorder is built from this state's resources, so resources must be non-null on
            // this path.
            if (this.isRecording)
            {
                this.recorder = new StateRecorder(this.GetResourceDictionary(), resources.GetResourceHandle().GetOwner(), this.GetResources());
            }
        }

        /// <summary>
        /// CloneState uses this constructor to give the copy a cloned recorder rather than building
        /// a new one.
        /// </summary>
        internal GraphicState(Resources resources, StateRecorder recorder)
        {
            this.SetOperators(new List<Operator>());
            this.resources = resources;
            this.recorder = recorder;
        }

        internal StateRecorder GetRecorder()
        {
            return this.recorder;
        }

        internal List<Operator> GetOperators()
        {
            return this.operators;
        }

        private void SetOperators(List<Operator> value)
        {
            this.operators = value;
        }

        /// <summary>
        /// Unlike GetXObjectDictionary there is no null check here, so resources must be set.
        /// </summary>
        internal INamedNodeCollection GetResourceDictionary()
        {
            return this.GetResources().GetResourceHandle().GetDictionary();
        }

        internal INamedNodeCollection GetXObjectDictionary()
        {
            if (this.GetResources() == null)
            {
                return null;
            }
            return this.GetResources().GetResourceHandle().GetXObjects();
        }

        internal Resources GetResources()
        {
            return this.resources;
        }

        public Matrix Matrix
        {
            get
            {
                return this.matrix;
            }
            set
            {
                this.matrix = value;
                if (this.isRecording)
                {
                    this.GetRecorder().SetMatrix(value);
                }
            }
        }

        public List<Operator> ClipsAndMatrices
        {
            get
            {
                return this.clipsAndMatrices;
            }
        }

        public SortedDictionary<byte, Operator> ColorsAndStyles
        {
            get
            {
                return this.colorsAndStyles;
            }
        }

        /// <summary>
        /// Builds a fresh state with the same resources. The dictionary, operator list and clip
        /// list are new containers, but the Operator objects in them are shared with this state.
        /// </summary>
        internal GraphicState CloneState()
        {
            GraphicState clone;
            if (this.isRecording)
            {
                clone = new GraphicState(this.GetResources(), (StateRecorder)this.GetRecorder().Clone());
            }
            else
            {
                clone = new GraphicState(this.GetResources());
            }
            clone.colorsAndStyles = new SortedDictionary<byte, Operator>(this.colorsAndStyles);
            foreach (Operator op in this.GetOperators())
            {
                clone.GetOperators().Add(op);
            }
            // Only a non-identity matrix is copied; otherwise the clone keeps the Matrix its field
            // initializer created. Assigning through the property also reaches the recorder when
            // recording.
            if (!this.Matrix.IsIdentity())
            {
                clone.Matrix = new Matrix(this.Matrix.A, this.Matrix.B, this.Matrix.C, this.Matrix.D, this.Matrix.E, this.Matrix.F);
            }
            if (this.clipsAndMatrices != null)
            {
                clone.clipsAndMatrices = new List<Operator>(this.clipsAndMatrices);
            }
            return clone;
        }

        /// <summary>
        /// Walks backward and removes every operator up to and including the last one named
        /// FontNames.SaveState; if there is no such operator, the list ends up empty. For example,
        /// with S as that name, [A, S, B, C] becomes [A].
        /// </summary>
        internal static void RemoveTrailingOperators(List<Operator> operators)
        {
            for (int i = operators.Count - 1; i >= 0; i--)
            {
                if (operators[i].GetOperatorName() == FontNames.SaveState)
                {
                    operators.RemoveAt(i);
                    break;
                }
                operators.RemoveAt(i);
            }
        }

        internal void AddColorOperator(Operator op)
        {
            // Slot 0 means the operator is neither a color nor a color-space operator. It is then
            // dropped and not even added to the operator list.
            byte slot = GetColorSlot(op);
            if (slot != 0)
            {
                this.GetOperators().Add(op);
                this.colorsAndStyles[slot] = op;
                if (this.isRecording)
                {
                    this.GetRecorder().AddColor(op);
                }
            }
        }

        private static byte GetColorSlot(Operator op)
        {
            if (IsStrokeColorOperator(op))
            {
                return 4;
            }
            if (IsFillColorOperator(op))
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
        /// The op must be a ConcatenateMatrix, because both branches read its Matrix through an
        /// 'as' cast. It is logged in the clip list first, so clips and transforms keep their
        /// relative order, and is then folded into the current matrix.
        /// </summary>
        internal void ApplyConcatenateMatrix(Operator op)
        {
            this.AddClipOperator(op);
            if (this.Matrix != null)
            {
                this.Matrix = this.Matrix.Multiply((op as ConcatenateMatrix).Matrix);
                return;
            }
            this.Matrix = new Matrix((op as ConcatenateMatrix).Matrix);
        }

        private static bool IsStrokeColorOperator(Operator op)
        {
            return op is SetRGBColorStroke
                || op is SetCMYKColorStroke
                || op is SetGrayStroke
                || op is SetColorStroke
                || op is SetAdvancedColorStroke;
        }

        private static bool IsFillColorOperator(Operator op)
        {
            return op is SetRGBColor
                || op is SetCMYKColor
                || op is SetGray
                || op is SetColor
                || op is SetAdvancedColor;
        }

        internal void AddClipOperator(Operator op)
        {
            this.GetOperators().Add(op);
            if (this.clipsAndMatrices == null)
            {
                this.clipsAndMatrices = new List<Operator>();
            }
            this.clipsAndMatrices.Add(op);
            if (this.isRecording)
            {
                this.GetRecorder().AddClip(op);
            }
        }

        internal void ApplyGraphicsStateOperator(Operator op)
        {
            this.GetOperators().Add(op);
            // Slot 5 is set for any operator passed in, even when it is not a GS.
            this.colorsAndStyles[(byte)5] = op;
            if (op is GS)
            {
                GS graphicsState = op as GS;
                INamedNodeCollection dictionary = this.FindGraphicsStateDictionary(graphicsState.Name);
                // A GS whose name is not found leaves only the operator entries. When the name is
                // found, the descriptor is built but used only by the recorder.
                if (dictionary != null)
                {
                    ResourceDescriptor descriptor = PdfObjectFactory.CreateDescriptor(dictionary);
                    if (this.isRecording)
                    {
                        this.GetRecorder().ApplyGraphicsState(descriptor);
                    }
                }
            }
        }

        internal void AddLineWidthOperator(Operator op)
        {
            this.GetOperators().Add(op);
            this.colorsAndStyles[(byte)6] = op;
        }

        internal void AddLineCapOperator(Operator op)
        {
            this.GetOperators().Add(op);
            this.colorsAndStyles[(byte)7] = op;
        }

        internal void AddLineJoinOperator(Operator op)
        {
            this.GetOperators().Add(op);
            this.colorsAndStyles[(byte)8] = op;
        }

        internal void AddMiterLimitOperator(Operator op)
        {
            this.GetOperators().Add(op);
            this.colorsAndStyles[(byte)9] = op;
        }

        internal void AddDashOperator(Operator op)
        {
            this.GetOperators().Add(op);
            this.colorsAndStyles[(byte)10] = op;
        }

        internal void AddRenderingIntentOperator(Operator op)
        {
            this.GetOperators().Add(op);
            this.colorsAndStyles[(byte)11] = op;
        }

        internal void AddFlatnessOperator(Operator op)
        {
            this.GetOperators().Add(op);
            this.colorsAndStyles[(byte)12] = op;
        }

        /// <summary>
        /// Looks the name up in the XObject dictionary of this state's resources. Returns null when
        /// there are no resources, no such entry, or an entry that is a null object.
        /// </summary>
        private INamedNodeCollection FindGraphicsStateDictionary(string name)
        {
            if (this.GetXObjectDictionary() == null)
            {
                return null;
            }
            PdfObject entry = this.GetXObjectDictionary()[name];
            if (entry == null || entry.IsNull())
            {
                return null;
            }
            return entry.ToDictionary();
        }
    }
}
