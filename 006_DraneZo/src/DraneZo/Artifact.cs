/*
 * Models a marked-content artifact on a PDF page, such as a header, footer, watermark, background
 * or Bates number. Its drawing comes either from existing page operators or from text, an image
 * stream or a whole page supplied by the caller. Parsed artifacts enter through the internal
 * constructor: the operators are copied, a font operator may be inserted, and ParseContents reads
 * rotation, position, opacity, font and colour from them and from the referenced form. Public
 * setters store the new source and call UpdateContents, which hands the artifact to the owning
 * collection unless BeginUpdates has deferred that until SaveUpdates. BuildOperators then rewrites
 * the property dictionary and emits a marked sequence that draws a newly created form. GetShift
 * and GetFormMatrix place that form using alignment, margins, rotation, scale and the page
 * rotation.
 */
namespace DraneZo
{
    using System;
    using System.Collections.Generic;

    using DraneZo.Facades;
    using DraneZo.Operators;
    using DraneZo.Text;

    using Matrix = DraneZo.Matrix;
    using Rectangle = DraneZo.Rectangle;

    /// <summary>
    /// Class representing the artifacts in the PDF document.
    /// </summary>
    public partial class Artifact : IDisposable
    {
        /// <summary>
        /// Margins are in page units and are read only by GetShift, and only while Position is
        /// null. Left and bottom margins are added to the page box origin; right and top margins
        /// are subtracted from its far edges.
        /// </summary>
        internal double topMargin;
        internal double bottomMargin;
        internal double leftMargin;
        internal double rightMargin;

        /// <summary>
        /// In GetShift, None acts like Left horizontally and like Bottom vertically. Any other
        /// value makes GetShift use the bounds of the rotated box instead of the plain one.
        /// </summary>
        internal HorizontalAlignment horizontalAlignment;
        internal VerticalAlignment verticalAlignment;

        /// <summary>
        /// Artifact changed flag
        /// </summary>
        private bool ArtifactChanged = false;

        /// <summary>
        /// Artifact collection update flag
        /// </summary>
        private bool ArtifactCollectionUpdate = false;

        /// <summary>
        /// A null value means the getter has not yet read the type from the property dictionary.
        /// After one successful read the string is cached and the dictionary is not consulted
        /// again.
        /// </summary>
        private string customType = null;
        private string customSubtype = null;
        /// <summary>
        /// Operator list for the artifact. For artifacts made by the public constructors this stays
        /// null until the first Contents access, which runs BuildOperators.
        /// </summary>
        private List<Operator> contents = null;
        /// <summary>
        /// Marked-content property dictionary. GetProperties creates an empty one on demand, but
        /// only once the owner collection and its page exist.
        /// </summary>
        internal INamedValueMap properties = null;
        internal ArtifactCollection parent;
        /// <summary>
        /// Text lines of the artifact. A null value means no text source is set; the Text getter
        /// may then fill it once by extraction.
        /// </summary>
        private List<string> lines = null;
        /// <summary>
        /// CreateTextForm reads this field directly. It first reads TextState.Font, and that getter
        /// replaces a null value with a default state, so the field is non-null before any direct
        /// use there.
        /// </summary>
        internal DraneZo.Text.TextState TextStateValue = null;
        /// <summary>
        /// When non-null, GetShift returns this point as the translation, and alignment and margins
        /// are ignored. ParseContents sets it from the E and F entries of the combined matrix.
        /// </summary>
        private Point position = null;
        /// <summary>
        /// Stored in radians. The Rotation property converts to and from degrees.
        /// </summary>
        private double rotation = 0.0;
        /// <summary>
        /// Source for CreateImageForm. GetImageStream may also cache a serialized copy of Image
        /// here.
        /// </summary>
        internal System.IO.Stream imageStream = null;
        /// <summary>
        /// True only when SetImage(string) opened the stream from a file. Only then do SetImage and
        /// Dispose dispose it; streams passed in by the caller, or made by GetImageStream, are left
        /// open.
        /// </summary>
        private bool nInitImageStream = false;

        /// <summary>
        /// Page that CreatePageForm wraps into a form when no form name is set.
        /// </summary>
        private Page imagePage = null;
        /// <summary>
        /// Set only by CopyBasic on the copy. While non-null, BuildOperators returns it unchanged
        /// and skips every property and form step.
        /// </summary>
        private List<Operator> newContents = null;

        /// <summary>
        /// Resources, default font name and matrix shared by parsing, form creation and placement.
        /// BuildOperators overwrites the matrix with the page rotation matrix.
        /// </summary>
        private ArtifactContext appearanceState;

        internal sealed partial class ArtifactContext
        {
            /// <summary>
            /// Resource container where created forms are added and where ExtGState and form names
            /// are looked up.
            /// </summary>
            internal Resources resources;
            internal string fontName;
            internal Matrix matrix;

            /// <summary>
            /// The values are stored as given, and the constructor does no validation.
            /// </summary>
            internal ArtifactContext(Resources resources, Matrix matrix, string fontName)
            {
                this.resources = resources;
                this.fontName = fontName;
                this.matrix = matrix;
            }
        }

        /// <summary>
        /// Subtypes of artifact
        /// </summary>
        public enum ArtifactSubtype
        {
            /// <summary>
            /// These names are the exact, case-sensitive strings matched by the Subtype getter, and
            /// the setter writes value.ToString(), so every member reads back as itself.
            /// </summary>
            Header,
            Footer,
            Watermark,
            Background,
            Undefined,
            BatesN,
        }

        /// <summary>
        /// Types of artifact
        /// </summary>
        public enum ArtifactType
        {
            /// <summary>
            /// The Type getter matches these names case-sensitively, and the setter stores
            /// value.ToString(), so setting a member and reading it back gives the same member.
            /// </summary>
            Pagination,
            Layout,
            Page,
            Background,
            Undefined,
        }

        /// <summary>
        /// Last ConcatenateMatrix seen by ParseContents. GetCombinedMatrix multiplies the context
        /// matrix by its matrix.
        /// </summary>
        private ConcatenateMatrix concatenateMatrixOperator = null;
        /// <summary>
        /// Receives the parsed operator's matrix. Its only use is the null check that guards the
        /// rotation and position reads.
        /// </summary>
        private Matrix cm = new Matrix();
        /// <summary>
        /// Last Do operator seen. GetFormName falls back to its name when formName is null.
        /// </summary>
        private Do doOperator = null;
        private SelectFont selectFontOperator = null;
        private SetRGBColor setRGBColor = null;
        /// <summary>
        /// Last GS operator seen. Its name selects the ExtGState entry that opacity is read from.
        /// </summary>
        private GS gsOperator = null;
        /// <summary>
        /// Name of the XForm the artifact draws. Setting it to null makes the next
        /// BuildImageOperators create a fresh form from lines, image stream or page.
        /// </summary>
        private string formName = null;
        /// <summary>
        /// Named string attributes, loaded once by InitializeDictValues. When non-empty,
        /// BuildOperators writes them back as the Attributes dictionary.
        /// </summary>
        private Dictionary<string, string> valuesDict = null;
        /// <summary>
        /// A new GUID string for artifacts built from scratch, or the token stored under ID for
        /// parsed ones. BuildOperators writes it back under ID.
        /// </summary>
        private string id = null;
        /// <summary>
        /// Filled by CloneArtifact with the source form's dictionary after it is imported into the
        /// owner document.
        /// </summary>
        private INamedValueMap localProperties = null;
        /// <summary>
        /// Values from 0 up to, but not including, 1 make GetOpacityOperators emit an ExtGState.
        /// The default of 1.0 emits nothing.
        /// </summary>
        internal double opacity = 1.0;

        /// <summary>
        /// Placeholder that ReplaceSuggestionPageNumber swaps for the owner page number in every
        /// text line. Null or empty disables the substitution.
        /// </summary>
        private string pageNumberReplacementString = MessageLookup.GetString(1580711850);

        /// <summary>
        /// Used for artifacts read from existing page content. The context must already hold
        /// resources, because ParseContents looks things up in them.
        /// </summary>
        internal Artifact(ArtifactCollection parent, ArtifactContext artAppearanceState,
            List<Operator> artContents, INamedValueMap artProperties)
        {
            // The operators are copied into a new list so that the insertion below does not change
            // the caller's list.
            this.contents = new List<Operator>();
            this.contents.AddRange(artContents);

            this.parent = parent;

            // Scans forward until the first SelectFont or the first text-showing operator. If text
            // comes first, a SelectFont for the context font at size 1.0 is inserted just before
            // it. For example, [q, cm, Tj] becomes [q, cm, SelectFont, Tj].
            if (!string.IsNullOrEmpty(artAppearanceState.fontName))
            {
                int firstOperatorIndex = -1;
                for (int ind = 0; ind < this.contents.Count; ind++)
                {
                    if (this.contents[ind] is SelectFont)
                    {
                        break; // has SelectFont
                    }

                    if (this.contents[ind] is TextShowOperator)
                    {
                        firstOperatorIndex = ind;
                        break;
                    }
                }

                if (firstOperatorIndex != -1)
                {
                    // insert SelectFont operator if there's no it in artifact content
                    this.contents.Insert(firstOperatorIndex, new SelectFont(artAppearanceState.fontName, 1.0));
                }
            }

            this.appearanceState = artAppearanceState;
            this.properties = artProperties;

            // Restores the artifact identity from the ID entry of the properties, if one is
            // present.
            if (this.properties != null && this.properties.ContainsKey(ARTIFACT_GUID_DIC_KEY))
            {
                this.id = this.properties[ARTIFACT_GUID_DIC_KEY].GetEpg().ReadToken();
            }

            // Must run after appearanceState and properties are assigned, because parsing reads
            // resources and the context matrix.
            ParseContents();
        }

        /// <summary>
        /// Creates artifact without initialization. Needs to be initialized later manually.
        /// </summary>
        /// <param name="type">Custom artifact type</param>
        /// <param name="subType">Custom artifact subtype</param>
        public Artifact(string type, string subType)
        {
            // This constructor does not assign appearanceState, so members that read its resources
            // or matrix need it set before they run.
            this.CustomType = type;
            this.CustomSubtype = subType;

            // A fresh GUID gives the artifact an identity, which BuildOperators writes as the ID
            // property.
            this.id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Init artifact section using specific type/subtype. Additional properties could be initialized too (text, styles, etc.)
        /// </summary>
        /// <param name="type">Artifact type</param>
        /// <param name="subType">Artifact subtype</param>
        public Artifact(ArtifactType type, ArtifactSubtype subType)
        {
            // Both setters go through the string properties, so Type and Subtype read back the
            // enum names stored here.
            this.Type = type;
            this.Subtype = subType;

            this.id = Guid.NewGuid().ToString();
            // BuildOperators later sets this context's matrix from the page, and form creation
            // reads its resources, which SetResources can assign.
            appearanceState = new ArtifactContext();
        }

        /// <summary>
        /// Key name to store artifact values
        /// </summary>
        static readonly string ARTIFACT_ATTRIBUTES = "Attributes";

        /// <summary>
        /// Key name to store artifact unique identifier 
        /// </summary>
        internal static readonly string ARTIFACT_GUID_DIC_KEY = "ID";

        // Parse artifact contents
        private void ParseContents()
        {
            // When an operator kind appears more than once, the later one overwrites what the
            // earlier one captured, so the last occurrence wins.
            foreach (Operator _operator in this.Contents)
            {
                if (_operator is ConcatenateMatrix)
                {
                    ConcatenateMatrix concatenateMatrixOperator = _operator as ConcatenateMatrix;
                    this.concatenateMatrixOperator = concatenateMatrixOperator;

                    // Rotation is atan2(B, A) of the combined matrix. For example, A=0 and B=1
                    // give π/2, which Rotation reports as 90. Position is the E and F translation.
                    this.cm = this.concatenateMatrixOperator.Matrix;

                    if (this.cm != null)
                    {
                        this.rotation = System.Math.Atan2(GetCombinedMatrix().B, GetCombinedMatrix().A);

                        this.position = new Point(GetCombinedMatrix().E, GetCombinedMatrix().F);
                    }
                }
                else if (_operator is GS)
                {
                    this.gsOperator = _operator as GS;
                    var gsName = this.gsOperator.Name;
                    // Opacity comes from a value in the ExtGState entry named by the GS operator,
                    // under a resource key from MessageLookup. If the category, the name or the
                    // key is missing, opacity stays at its previous value.
                    if (appearanceState.resources.GetDictionary().ContainsKey(MessageLookup.GetString(1580250524)))
                    {
                        var extGStates = appearanceState.resources.GetDictionary()[MessageLookup.GetString(1580250524)].GetDictionary();
                        if (extGStates.ContainsKey(gsName))
                        {
                            var extGState = extGStates[gsName].GetDictionary();
                            if (extGState != null && extGState.ContainsKey(MessageLookup.GetString(1580644808)))
                            {
                                var fillOpacity = extGState[MessageLookup.GetString(1580644808)].GetSm();
                                opacity = fillOpacity.DoubleValue();
                            }
                        }
                    }
                }
                else
                {
                    // get name of image or form
                    if (_operator is Do)
                    {
                        // For a Do that names a form, the form's own operators supply font, size
                        // and colour. The first TextState read builds a default state, and
                        // GetDefaultFont can throw if no fallback font exists.
                        this.doOperator = _operator as Do;
                        this.formName = this.doOperator.Name;

                        if (this.appearanceState.resources.Forms.IsFormObject(this.formName))
                        {
                            var form = this.appearanceState.resources.Forms[this.formName];

                            foreach (var op in form.Contents)
                            {
                                if (op is SelectFont)
                                {
                                    this.selectFontOperator = op as SelectFont;
                                    // The font name is resolved through the form's own resources,
                                    // not through the artifact's resources.
                                    this.TextState.Font = form.Resources.Fonts[this.selectFontOperator.Name];
                                    this.TextState.FontSize = (float)this.selectFontOperator.Size;
                                }
                                else if (op is DraneZo.Operators.SetRGBColor)
                                {
                                    this.setRGBColor = op as DraneZo.Operators.SetRGBColor;
                                    // Each SetRGBColor in the form overwrites the foreground
                                    // colour, so the last colour operator in the form is the one
                                    // kept.
                                    this.TextState.ForegroundColor = new DraneZo.Color(this.setRGBColor.R, this.setRGBColor.G, this.setRGBColor.B);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Type of artifact
        /// </summary>
        public string CustomType
        {
            get
            {
                // Reads lazily from the property dictionary under a MessageLookup key, and only
                // when that value converts to a non-null object. A value set explicitly, including
                // by the Type setter, is never overwritten by the dictionary.
                if (this.customType == null && this.GetProperties() != null && this.GetProperties().ContainsKey(MessageLookup.GetString(1580725613)) && this.GetProperties()[MessageLookup.GetString(1580725613)].GetYuv() != null)
                {
                    this.customType = this.GetProperties()[MessageLookup.GetString(1580725613)].GetYuv().ToString();
                }

                return this.customType;
            }

            set
            {
                this.customType = value;
            }
        }

        /// <summary>
        /// Subtype of artifact
        /// </summary>
        public string CustomSubtype
        {
            get
            {
                // Same lazy pattern as CustomType, using the Subtype entry of the property
                // dictionary.
                if (this.customSubtype == null && this.GetProperties() != null && this.GetProperties().ContainsKey("Subtype") && this.GetProperties()["Subtype"].GetYuv() != null)
                {
                    this.customSubtype = this.GetProperties()["Subtype"].GetYuv().ToString();
                }

                return this.customSubtype;
            }

            set
            {
                this.customSubtype = value;
            }
        }

        /// <summary>
        /// Type of artifact
        /// </summary>
        public ArtifactType Type
        {
            get
            {
                // Any string not listed, including null or a different letter case, maps to
                // Undefined.
                var returnVal = ArtifactType.Undefined;

                switch (this.CustomType)
                {
                    case "Pagination":
                        returnVal = ArtifactType.Pagination;
                        break;
                    case "Layout":
                        returnVal = ArtifactType.Layout;
                        break;
                    case "Page":
                        returnVal = ArtifactType.Page;
                        break;
                    case "Background":
                        returnVal = ArtifactType.Background;
                        break;
                }

                return returnVal;
            }

            set
            {
                // Stores the enum name, which BuildOperators later writes as a name object under
                // the type key.
                this.CustomType = value.ToString();
            }
        }

        /// <summary>
        /// Subtype of artifact
        /// </summary>
        public ArtifactSubtype Subtype
        {
            get
            {
                // Unrecognized or null subtype strings give Undefined, which CloneArtifact treats
                // as a basic-copy case for Pagination artifacts.
                var returnVal = ArtifactSubtype.Undefined;

                switch (this.CustomSubtype)
                {
                    case "Header":
                        returnVal = ArtifactSubtype.Header;
                        break;
                    case "Footer":
                        returnVal = ArtifactSubtype.Footer;
                        break;
                    case "Watermark":
                        returnVal = ArtifactSubtype.Watermark;
                        break;
                    case "Background":
                        returnVal = ArtifactSubtype.Background;
                        break;
                    case "BatesN":
                        returnVal = ArtifactSubtype.BatesN;
                        break;
                }

                return returnVal;
            }

            set
            {
                this.CustomSubtype = value.ToString();
            }
        }

        /// <summary>
        /// List of artifact operators
        /// </summary>
        public List<Operator> Contents
        {
            get
            {
                // For built artifacts the first access runs BuildOperators. That creates forms in
                // the resources and changes the property dictionary, so even reading Contents has
                // side effects.
                if (this.contents == null)
                {
                    this.contents = this.BuildOperators();
                }

                return this.contents;
            }
        }

        // Get artifact matrix combined with the matrix of its concatenate operator
        internal Matrix GetCombinedMatrix()
        {
            // Without a parsed cm operator this returns the context matrix itself, which may be
            // null. Otherwise it returns the context matrix multiplied by the operator's matrix.
            Matrix cm = this.appearanceState.matrix;

            if (this.concatenateMatrixOperator != null)
            {
                cm = this.appearanceState.matrix.Multiply(this.concatenateMatrixOperator.Matrix);
            }

            return cm;
        }

        internal string GetIdentifier()
        {
            return this.id;
        }

        internal string GetFormName()
        {
            // The text, image and page setters clear formName but keep doOperator, so after those
            // calls this still returns the name from the parsed Do.
            if (this.formName == null && this.doOperator != null)
            {
                this.formName = this.doOperator.Name;
            }

            return this.formName;
        }

        /// <summary>
        /// Form of artifact
        /// </summary>
        public XForm Form
        {
            get
            {
                // Null when there is no form name or when the name refers to something other than
                // a form, such as an image.
                if (this.formName != null && this.appearanceState.resources.Forms.IsFormObject(this.formName))
                {
                    return this.appearanceState.resources.Forms[this.formName];
                }

                return null;
            }
        }

        internal INamedValueMap GetFormProperties()
        {
            return this.localProperties;
        }

        internal void SetFormProperties(INamedValueMap localProperties)
        {
            this.localProperties = localProperties;
        }

        /// <summary>
        /// Rectangle of artifact
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                // Null until both a context matrix and a form exist. Otherwise the form rectangle
                // is transformed by the combined matrix and then by the context matrix.
                if (this.appearanceState.matrix == null || this.Form == null)
                {
                    return null;
                }

                return this.appearanceState.matrix.Transform(this.GetCombinedMatrix().Transform(this.Form.Rectangle));
            }
        }

        /// <summary>
        /// Position of artifact. Position coresponds to its lower left corner of artifact.
        /// </summary>
        public Point Position
        {
            get
            {
                return this.position;
            }

            set
            {
                // A non-null position switches GetShift from alignment to this fixed point.
                // Assigning null restores alignment and margin placement on the next build.
                this.position = value;

                UpdateContents();
            }
        }

        /// <summary>
        /// Right margin of artifact
        /// </summary>
        public double RightMargin
        {
            get
            {
                return this.rightMargin;
            }

            // Unlike Position and Rotation, margin and alignment setters do not call
            // UpdateContents, so changes show up only when something else triggers a rebuild.
            set
            {
                this.rightMargin = value;
            }
        }

        /// <summary>
        /// Left margin of artifact
        /// </summary>
        public double LeftMargin
        {
            get
            {
                return this.leftMargin;
            }

            set
            {
                this.leftMargin = value;
            }
        }

        /// <summary>
        /// Top margin of artifact
        /// </summary>
        public double TopMargin
        {
            get
            {
                return this.topMargin;
            }

            set
            {
                this.topMargin = value;
            }
        }

        /// <summary>
        /// Bottom margin of artifact
        /// </summary>
        public double BottomMargin
        {
            get
            {
                return this.bottomMargin;
            }

            set
            {
                this.bottomMargin = value;
            }
        }

        /// <summary>
        /// Horizontal alignment of artifact
        /// </summary>
        public HorizontalAlignment ArtifactHorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }

            // No rebuild is triggered here. Pair changes with a call that invokes UpdateContents,
            // or with BeginUpdates and SaveUpdates around such a call.
            set
            {
                this.horizontalAlignment = value;
            }
        }

        /// <summary>
        /// Vertical alignment of artifact
        /// </summary>
        public VerticalAlignment ArtifactVerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }

            set
            {
                this.verticalAlignment = value;
            }
        }

        /// <summary>
        /// Rotation of artifact
        /// </summary>
        public double Rotation
        {
            get
            {
                // Converts radians to whole degrees. For example, 0.5 rad is 28.65°, which is
                // reported as 29.
                return System.Math.Round(this.rotation * 180 / System.Math.PI);
            }

            set
            {
                // Degrees become radians, so 90 becomes π/2. GetFormMatrix and the GetShift bounds
                // use the stored value.
                this.rotation = System.Math.PI * value / 180;

                UpdateContents();
            }
        }

        /// <summary>
        /// Scale factor is the length of the first column (A, B) of the combined matrix, so
        /// rotation does not change it. For example, A=0 and B=2 give 2. It returns 1.0 when there
        /// is no matrix.
        /// </summary>
        private double ApplyMaxScale()
        {
            if (this.GetCombinedMatrix() == null)
            {
                return 1.0;
            }

            return System.Math.Sqrt(this.GetCombinedMatrix().A * this.GetCombinedMatrix().A + this.GetCombinedMatrix().B * this.GetCombinedMatrix().B);
        }

        // Joins lines of artifact text
        private string JoinLines()
        {
            // Returns null when there are no lines. The separator comes from MessageLookup and is
            // added only once text is non-empty, so leading empty lines disappear: ["", "a"] joins
            // to "a".
            string text = string.Empty;

            if (this.lines == null)
            {
                return null;
            }

            foreach (var line in this.lines)
            {
                if (text != string.Empty)
                {
                    text += MessageLookup.GetString(1580706464);
                }

                text += line;
            }

            return text;
        }

        /// <summary>
        /// Text of artifact
        /// </summary>
        public string Text
        {
            get
            {
                // Text is filled once, only while lines is null and properties exist. Sources are
                // tried in order: the Contents property token, text extracted from the form, then
                // text extracted from the artifact's own operators.
                if (this.lines == null && this.GetProperties() != null)
                {
                    this.lines = new List<string>();

                    if (this.GetProperties().ContainsKey("Contents") && this.GetProperties()["Contents"].GetEpg() != null)
                    {
                        this.lines.Add(this.GetProperties()["Contents"].GetEpg().ReadToken());
                    }
                    else if (this.Form != null)
                    {
                        TextExtractor textExtractor = new TextExtractor(this.Form);
                        textExtractor.SearchText(string.Empty, false);
                        this.lines.Add(textExtractor.GetPlainText());
                    }
                    else
                    {
                        // A SelectFont at size 0 with the context font goes in front of every
                        // ShowText that appears before the first SelectFont. For example, [Tj, Tj,
                        // Tf, Tj] gains two inserts.
                        var safeOperators = new List<Operator>();
                        bool SelectFontIsAlreadyExists = false;

                        foreach (var op in this.Contents)
                        {
                            if (op is ShowText && !SelectFontIsAlreadyExists)
                            {
                                safeOperators.Add(new SelectFont(this.appearanceState.fontName, 0));
                            }

                            safeOperators.Add(op);

                            if (op is SelectFont)
                            {
                                SelectFontIsAlreadyExists = true;
                            }
                        }

                        {
                            // Extraction runs against the owner's page, so this branch needs an
                            // owner collection with a page.
                            TextExtractor textExtractor = new TextExtractor(this.GetOwner().GetPage(), safeOperators);
                            textExtractor.SearchText(string.Empty, false);
                            this.lines.Add(textExtractor.GetPlainText());
                        }
                    }
                }

                return this.JoinLines();
            }

            set
            {
                // Replaces all lines with the single value. Clearing formName makes the next build
                // create a new text form instead of reusing the old one.
                this.lines = new List<string>();

                this.lines.Add(value);
                this.formName = null;

                this.UpdateContents();
            }
        }

        // Find image operator in contents of XForm
        private XImage GetImageFromForm(XForm form)
        {
            // Depth-first search through the form's Do operators. A name that is an image ends the
            // search; a name that is a nested form is searched recursively, and the first image
            // found anywhere wins.
            XImage image = null;

            foreach (var _operator in form.Contents)
            {
                if (_operator is Do)
                {
                    var formName = (_operator as Do).Name;

                    image = TryGetImage(form.GetResources(), formName);
                    if (image != null)
                    {
                        break;
                    }

                    var nestedForm = form.GetResources().Forms[formName];
                    if (nestedForm != null)
                    {
                        image = GetImageFromForm(nestedForm);
                        if (image != null)
                        {
                            break;
                        }
                    }
                }
            }

            return image;
        }

        /// <summary>
        /// Any exception from the image lookup becomes null, which callers read as "this name is
        /// not an image".
        /// </summary>
        private XImage TryGetImage(Resources resources, String formName)
        {
            XImage image;
            try
            {
                XImage form = resources.Images[formName];
                image = form;
            }
            catch (Exception)
            {
                image = null;
            }

            return image;
        }

        /// <summary>
        /// Artifact image
        /// </summary>
        public XImage Image
        {
            get
            {
                // The document lock is held for the whole lookup and is released in finally,
                // including when a lookup throws.
                Document.Lock();
                try
                {
                    // With no form name this returns null, even if an image stream was set but not
                    // yet built into a form.
                    if (this.formName != null)
                    {
                        var image = TryGetImage(this.appearanceState.resources, this.formName);
                        if (image == null && Form != null)
                        {
                            image = GetImageFromForm(Form);
                        }

                        return image;
                    }
                    else
                    {
                        return null;
                    }
                }
                finally
                {
                    Document.Unlock();
                }
            }
        }

        /// <summary>
        /// Artifact opacity
        /// </summary>
        public Double Opacity
        {
            get
            {
                return opacity;
            }

            set
            {
                // Values outside the range 0 to 1 (excluding 1) are stored but produce no
                // ExtGState when the artifact is built.
                opacity = value;

                UpdateContents();
            }
        }

        internal ArtifactCollection GetOwner()
        {
            return this.parent;
        }

        internal void SetOwner(ArtifactCollection value)
        {
            this.parent = value;
        }

        internal DraneZo.Resources GetResources()
        {
            return this.appearanceState.resources;
        }

        internal void SetResources(DraneZo.Resources value)
        {
            this.appearanceState.resources = value;
        }

        internal INamedValueMap GetProperties()
        {
            // Creates an empty dictionary in the page's document the first time it is needed.
            // Without an owner page it returns null, and BuildOperators then emits nothing.
            if (this.properties == null && this.GetOwner() != null && this.GetOwner().GetPage() != null)
            {
                this.properties = new DictionaryNode(this.GetOwner().GetPage().InnerDocument);
            }

            return this.properties;
        }

        /// <summary>
        /// Copies background colour, text colour, font and size from the formatted text into a new
        /// state.
        /// </summary>
        private TextState PaperFormsTextState(FormattedText formattedText)
        {
            var ts = new DraneZo.Text.TextState();

            ts.BackgroundColor = DraneZo.Color.FromRgb(formattedText.GetBackgroundColor());
            ts.ForegroundColor = DraneZo.Color.FromRgb(formattedText.GetTextColor());
            ts.Font = formattedText.GetFont();
            ts.FontSize = formattedText.GetFontSize();

            return ts;
        }

        /// <summary>
        /// Set text for artifact and its properties
        /// </summary>
        /// <param name="formattedText"></param>
        public void SetText(FormattedText formattedText)
        {
            // Clearing formName, then assigning lines and state, makes the next build create a
            // text form from this text.
            this.formName = null;
            this.lines = formattedText.CurrentLines;
            this.TextStateValue = PaperFormsTextState(formattedText);

            UpdateContents();
        }

        /// <summary>
        /// Set text and text state for artifact.
        /// </summary>
        /// <param name="text">Artifact text.</param>
        /// <param name="textState">Text state.</param>
        public void SetTextAndState(string text, TextState textState)
        {
            // Single-line version of SetLinesAndState. The given TextState object is stored as is,
            // not copied.
            this.formName = null;
            this.lines = new List<string>();
            this.lines.Add(text);
            this.TextStateValue = textState;

            UpdateContents();
        }

        /// <summary>
        /// Lines of artifact text
        /// </summary>
        public List<string> Lines
        {
            get
            {
                // Returns the live list. Adding to it does not trigger UpdateContents, and a
                // non-null list stops the Text getter from extracting.
                if (this.lines == null)
                {
                    this.lines = new List<string>();
                }

                return this.lines;
            }
        }

        /// <summary>
        /// Text state
        /// </summary>
        public TextState TextState
        {
            get
            {
                // Default state: black text, transparent background, the default font and the
                // default stamp size. GetDefaultFont throws if neither lookup name finds a font.
                if (this.TextStateValue == null)
                {
                    this.TextStateValue = new TextState();
                    this.TextStateValue.ForegroundColor = Color.Black;
                    this.TextStateValue.BackgroundColor = Color.Transparent;
                    this.TextStateValue.Font = GetDefaultFont();
                    this.TextStateValue.FontSize = TextStamp.DEFAULT_FONT_SIZE;
                }

                return this.TextStateValue;
            }

            set
            {
                // Replaces the whole state object and rebuilds.
                this.TextStateValue = value;

                this.UpdateContents();
            }
        }

        /// <summary>
        /// Sets the string for substitution page number.
        /// </summary>
        /// <param name="value">Page number substituion string.</param>
        public void SetPageNumberReplacementString(string value)
        {
            // Does not rebuild. The string is used the next time CreateTextForm runs.
            this.pageNumberReplacementString = value;
        }

        /// <summary>
        /// Lines of artifact text and text state
        /// </summary>
        public void SetLinesAndState(string[] text, TextState textState)
        {
            // Lines are copied out of the array, so later edits to the array do not affect the
            // artifact.
            this.formName = null;
            this.lines = new List<string>();
            foreach (var line in text)
            {
                this.lines.Add(line);
            }

            this.TextStateValue = textState;

            this.UpdateContents();
        }

        /// <summary>
        /// Image of artifact from stream
        /// </summary>
        public void SetImage(System.IO.Stream imageStream)
        {
            // The previous stream is disposed only if this class opened it from a file.
            if (this.nInitImageStream == true && this.imageStream != null)
            {
                this.imageStream.Dispose();
            }

            this.formName = null;
            this.imageStream = imageStream;
            // The caller keeps ownership of this stream; Dispose will not close it.
            this.nInitImageStream = false;

            this.UpdateContents();
        }

        /// <summary>
        /// Init of artifact with image from file name
        /// </summary>
        /// <param name="imageName">Image nam</param>
        public void SetImage(string imageName)
        {
            this.formName = null;
            if (this.nInitImageStream == true && this.imageStream != null)
            {
                this.imageStream.Dispose();
            }

            // The file is opened read-only here and marked as owned, so this class disposes it on
            // replacement or on Dispose.
            this.imageStream = new System.IO.FileStream(imageName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            this.nInitImageStream = true;

            this.UpdateContents();
        }

        /// <summary>
        /// Init artifact with PDF page
        /// </summary>
        /// <param name="page">PDF page</param>
        public void SetPdfPage(Page page)
        {
            // BuildImageOperators turns the page into a form on the next build.
            this.formName = null;
            this.imagePage = page;

            this.UpdateContents();
        }

        internal List<Operator> BuildOperators()
        {
            // Copies made by CopyBasic short-circuit here, so their cloned operators are reused
            // verbatim.
            if (this.newContents != null)
            {
                return this.newContents;
            }

            var artifactOperators = new List<Operator>();

            // Without an owner page there is no property dictionary, and the artifact builds to an
            // empty operator list.
            if (this.GetProperties() == null)
            {
                return artifactOperators;
            }

            // Subtype and type are written as PDF name objects built from the current strings.
            this.GetProperties().AddChild("Subtype", new PathReference(this.CustomSubtype));
            this.GetProperties().AddChild(MessageLookup.GetString(1580725613), new PathReference(this.CustomType));

            // Attributes are written only when at least one value exists. A Background subtype
            // also gets a BBox covering the page, for example [0 0 612 792] for a 612×792 page.
            if (this.valuesDict != null && this.valuesDict.Count > 0)
            {
                var valueProperties = new DictionaryNode(this.parent.GetPage().InnerDocument);
                foreach (var prop in this.valuesDict)
                {
                    valueProperties.AddChild(prop.Key, new EncodedText2(this.parent.GetPage().InnerDocument, prop.Value));
                }

                this.GetProperties().AddChild(ARTIFACT_ATTRIBUTES, valueProperties);

                if (this.Subtype == ArtifactSubtype.Background)
                {
                    var bbox = new JsonArrayNode(this.parent.GetPage().InnerDocument);
                    bbox.Add(new NumericValue4(0d));
                    bbox.Add(new NumericValue4(0d));
                    bbox.Add(new NumericValue4(this.parent.GetPage().Rect.Width));
                    bbox.Add(new NumericValue4(this.parent.GetPage().Rect.Height));
                    this.GetProperties().AddChild("BBox", bbox);
                }
            }

            // Writes the identity as a text string under ID, so reparsing restores the same id.
            if (this.id != null)
            {
                this.GetProperties().AddChild(ARTIFACT_GUID_DIC_KEY, new EncodedText2(this.parent.GetPage().InnerDocument, id));
            }

            // The context matrix is replaced by the page rotation matrix. GetCombinedMatrix and
            // ApplyMaxScale read this new value during placement.
            this.appearanceState.matrix = this.parent.GetPage().RotationMatrix;

            // <BMC_operator>
            artifactOperators.Add(new BDC(MessageLookup.GetString(1581168387), NodeConversion.FromNode(this.GetProperties())));

            // The sequence is a marked-content begin with the properties, then save state,
            // optional GS, cm and Do, then restore state and marked-content end. Saving and
            // restoring the state keeps the opacity and cm from leaking into later page content.
            artifactOperators.Add(new GSave());
            artifactOperators.AddRange(this.GetOpacityOperators());
            artifactOperators.AddRange(this.BuildImageOperators());
            artifactOperators.Add(new GRestore());

            // </EMC_operator>
            artifactOperators.Add(new EMC());

            // The built list becomes the contents, so Contents returns it without building again.
            this.contents = artifactOperators;

            return artifactOperators;
        }

        internal virtual List<Operator> BuildImageOperators()
        {
            var result = new List<Operator>();
            // Only runs when no form name is set. Sources are checked in the order text, image,
            // page, and each creates and adds a form, so when several are set the page form is the
            // one drawn.
            if (this.formName == null)
            {
                if (this.lines != null)
                {
                    // generate text form
                    this.formName = this.CreateTextForm();
                }

                if (this.imageStream != null)
                {
                    // generate image form
                    this.formName = this.CreateImageForm();
                }

                if (this.imagePage != null)
                {
                    // generate page form
                    this.formName = this.CreatePageForm();
                }
            }

            // A Do with an empty name is emitted when no source produced a form.
            var concatMatrix = this.GetFormMatrix();
            result.Add(new ConcatenateMatrix(concatMatrix));
            result.Add(new Do(this.formName != null ? this.formName : string.Empty));

            return result;
        }

        private Matrix GetFormMatrix()
        {
            // The composition is scale, then rotate, then translate, then undo the page rotation.
            // For example, with no page rotation, scale 1, a rotation of 0 and a shift of (50,
            // 700), the form is simply moved to (50, 700).
            var matrix = Matrix.Rotation(this.rotation);
            var translate = this.GetShift();
            var transMatrix = new Matrix(1.0, 0.0, 0.0, 1.0, translate.X, translate.Y);

            var correctScaleMatrix = new Matrix(this.ApplyMaxScale(), 0.0, 0.0, this.ApplyMaxScale(), 0.0, 0.0);

            var reverseRotateMatrix = this.parent.GetPage().RotationMatrix.Reverse();
            var concatMatrix = new Matrix().Multiply(correctScaleMatrix).Multiply(matrix).Multiply(transMatrix).Multiply(reverseRotateMatrix);
            return concatMatrix;
        }

        private Rectangle FormBBox
        {
            get
            {
                // A missing form name or BBox becomes an empty rectangle at the origin, so
                // alignment uses zero width and height.
                Rectangle bbox = null;
                if (formName != null)
                {
                    bbox = this.appearanceState.resources.Forms[this.formName].BBox;
                }

                if (bbox == null)
                {
                    bbox = new Rectangle(0, 0, 0, 0, true);
                }

                return bbox;
            }
        }

        // Calculates translate coords for artifact drawing (apply both aligments and margins)
        private Point GetShift()
        {
            // An explicit position skips every alignment and margin calculation.
            if (this.position != null)
            {
                return this.position;
            }

            var dx = .0;
            var dy = .0;

            // The page rectangle is expressed in rotated coordinates, so alignment follows the
            // page as it appears after rotation.
            var templateBoxCorners = this.parent.GetPage().RotationMatrix.Transform(this.parent.GetPage().Rect);

            var correctScaleMatrix = new Matrix(this.ApplyMaxScale(), 0.0, 0.0, this.ApplyMaxScale(), 0.0, 0.0);
            Rectangle adjustedbbox = correctScaleMatrix.Transform(this.FormBBox);

            double llx = adjustedbbox.LLX;
            double lly = adjustedbbox.LLY;
            double ury = adjustedbbox.URY;
            double urx = adjustedbbox.URX;

            Rectangle newRect;

            // For Center, Right, Center or Top alignment, the box becomes the bounds of the scaled
            // box's corners after rotation. For example, a 100×20 box rotated 180° spans x from
            // -100 to 0 and y from -20 to 0. Left or Bottom alignment on both axes keeps the
            // unrotated scaled box.
            if ((this.horizontalAlignment == HorizontalAlignment.Center || this.horizontalAlignment == HorizontalAlignment.Right)
                || (this.verticalAlignment == VerticalAlignment.Center || this.verticalAlignment == VerticalAlignment.Top))
            {
                var isFirst = true;
                var rotMatrix = Matrix.Rotation(this.rotation);
                foreach (var x in new[] { 0d, adjustedbbox.Width })
                {
                    foreach (var y in new[] { 0d, adjustedbbox.Height })
                    {
                        var point = new Point(x, y);

                        point = rotMatrix.Transform(point);
                        if (isFirst)
                        {
                            llx = urx = point.X;
                            lly = ury = point.Y;
                            isFirst = false;
                        }
                        else
                        {
                            llx = Math.Min(llx, point.X);
                            urx = Math.Max(urx, point.X);

                            lly = Math.Min(lly, point.Y);
                            ury = Math.Max(ury, point.Y);
                        }
                    }
                }
            }

            newRect = new Rectangle(llx, lly, urx, ury, true);

            // Adjust artifact for horizontal alignment
            switch (this.horizontalAlignment)
            {
                case HorizontalAlignment.None:
                case HorizontalAlignment.Left: //drop to default
                    {
                        dx = this.leftMargin;
                        break;
                    }

                case HorizontalAlignment.Center:
                    {
                        // Centres within the space between the margins. For example, page width
                        // 600, margins 50 and 50 and width 100 give (500-100)/2+50 = 250.
                        dx = ((templateBoxCorners.Width - this.leftMargin - this.rightMargin) - newRect.Width) / 2 + this.leftMargin;
                        break;
                    }

                case HorizontalAlignment.Right:
                    {
                        // Right edge sits at rightMargin from the page edge. For example,
                        // 600-50-100 = 450.
                        dx = templateBoxCorners.Width - rightMargin - newRect.Width;
                        break;
                    }
            }

            // Adjust artifact for vertical alignment
            switch (this.verticalAlignment)
            {
                case VerticalAlignment.None:

                case VerticalAlignment.Bottom:
                    { //drop to default
                        // SkewAdjustmentLow is a subclass hook that returns 0 here, so the box
                        // bottom sits at bottomMargin.
                        dy = bottomMargin + SkewAdjustmentLow(newRect.Height);
                        break;
                    }

                case VerticalAlignment.Center:
                    {
                        // Vertical centring between the margins, the same way as the horizontal
                        // case.
                        dy = ((templateBoxCorners.Height - topMargin - bottomMargin) - newRect.Height) / 2 + bottomMargin;
                        break;
                    }

                case VerticalAlignment.Top:
                    {
                        // With the default GetTopOffset of -height, the bottom is placed at
                        // pageHeight-topMargin-height. For example, 800-50-20 = 730.
                        dy = templateBoxCorners.Height - topMargin + GetTopOffset(newRect.Height);
                        break;
                    }
            }

            // Subtracting the box's lower-left moves the rotated box's true corner onto the
            // target. For the 180° example, llx=-100, so 100 is added to x.
            return new Point(templateBoxCorners.LLX + dx - newRect.LLX, templateBoxCorners.LLY + dy - newRect.LLY);
        }

        /// <summary>
        /// Subclasses can override this to lift bottom-aligned artifacts. The default of 0 adds no
        /// offset.
        /// </summary>
        internal virtual double SkewAdjustmentLow(double artifactHeight)
        {
            return 0;
        }

        /// <summary>
        /// Default offset puts the artifact's top, not its bottom, at the top margin line.
        /// Subclasses can override it.
        /// </summary>
        internal virtual double GetTopOffset(double artifactHeight)
        {
            return -artifactHeight;
        }

        private string ReplaceSuggestionPageNumber(string text)
        {
            // With no placeholder, lines are used unchanged.
            if (string.IsNullOrEmpty(pageNumberReplacementString))
            {
                return text;
            }

            int pageNum;
            // Every occurrence of the placeholder becomes the owner page's number, so the artifact
            // needs an owner with a page.
            pageNum = this.GetOwner().GetPage().Number;
            return text.Replace(pageNumberReplacementString, pageNum.ToString());
        }

        /// <summary>
        /// Subclass hook that runs on each newly created text or image form before any content is
        /// added.
        /// </summary>
        internal virtual void OnFormCreated(XForm xForm)
        {
        }

        // Generate text XForm from artifact lines
        private String CreateTextForm()
        {
            // Builds one text object. It positions the first line, then for each line resolves the
            // font, selects it when it changes, sets the colour, moves down one line and shows the
            // text, while tracking the widest line for the BBox.
            var xForm = XForm.CreateInternal(this.parent.GetPage().InnerDocument);
            this.OnFormCreated(xForm);
            xForm.Contents.Add(new BT());

            ITextCursor fragment;
            IDocumentNode3 font;
            string resName = string.Empty;

            double height = 0.0;
            double width = 0.0;
            double fontHeight;
            double lineWidth;
            IFontHost xFont;
            string tmpHash = null;
            // Reading TextState here fills in a default state if none is set, so the later direct
            // uses of TextStateValue are non-null.
            font = this.TextState.Font.ResolveProgram();

            ResourceCache5 repository = ResourceCache5.GetInstance(xForm.GetResources().Context);
            // A font whose author string is a keyword in the table and whose format is Type1 is
            // loaded by a parsed descriptor. Any other font is resolved with its embed and subset
            // flags.
            if (KeywordTable2.IsKeyword(font.Author())
                && font.Id() == FontFormat.Type1)
            {
                FontDescriptor4 descriptor;
                KeywordTable2.TryParseUnit(font.Author(), out descriptor);
                xFont = repository.LoadFont(xForm.GetResources().Context, descriptor, out resName);
            }
            else
            {
                xFont = repository.Resolve(xForm.GetResources().Context, font, this.TextStateValue.Font.IsEmbedded, this.TextStateValue.Font.IsSubset, out resName);
            }

            // Font size converted to text-space units. It is used only to offset the first
            // baseline.
            fontHeight = xFont.ToUnits(this.TextStateValue.FontSize);

            // Each MoveTextPosition is relative. For 3 lines with line height 14 and font height
            // 12, the start is 42-12=30, and the baselines fall at 16, 2 and -12.
            xForm.Contents.Add(new MoveTextPosition(0, this.TextStateValue.GetLineHeight() * this.lines.Count - fontHeight)); // first coords of first line has to be in left bottom corner - so shift lines onto font height
            foreach (var line in this.lines)
            {
                // Resolution may swap xFont and resName for a font that covers the line's
                // characters. The Tf operator is emitted only when the resource name changes from
                // the previous line.
                FontResolver8.ResolveWithDefaults(ReplaceSuggestionPageNumber(line), xForm.GetResources().Context, out fragment, ref xFont, ref resName);

                if (tmpHash != resName)
                {
                    xForm.Contents.Add(new SelectFont(resName, this.TextStateValue.FontSize));
                    tmpHash = resName;
                }

                xForm.Contents.Add(new SetRGBColor(this.TextStateValue.ForegroundColor.ToRgb()));

                xForm.Contents.Add(new MoveTextPosition(0, -this.TextStateValue.GetLineHeight()));
                xForm.Contents.Add(new ShowText(-1,
                    new TextPainter2(
                        new SignatureKey(
                            fragment.ReadLine(),
                            fragment.IsAtEnd(),
                            fragment.GetState(),
                            fragment.GetPdfValue() == null ? (int?)null : fragment.GetPdfValue().ObjectNumber(),
                            fragment.GetPdfValue() == null ? (int?)null : fragment.GetPdfValue().Generation()))));

                // The BBox width is the widest line and the height is line height times line
                // count. For example, lines measuring 80 and 120 at a line height of 14 give a
                // 120×28 box.
                lineWidth = xFont.MeasureText(fragment, this.TextStateValue.FontSize);
                if (width < lineWidth)
                {
                    width = lineWidth;
                }

                height += this.TextStateValue.GetLineHeight();
            }

            xForm.Contents.Add(new ET());

            xForm.BBox = new Rectangle(0, 0, width, height, true);
            xForm.Matrix = new Matrix();

            // The form is registered in the artifact's resources so that the Do operator can refer
            // to it by name.
            this.appearanceState.resources.Forms.Add(xForm);
            this.formName = xForm.Name;
            return this.formName;
        }

        // Generate image XForm with Do operator inside
        private string CreateImageForm()
        {
            var xForm = XForm.CreateInternal(this.parent.GetPage().InnerDocument);
            this.OnFormCreated(xForm);
            // The stream is added to the form's own image resources and then read back using the
            // collection count as the index.
            xForm.GetResources().Images.Add(this.imageStream);

            var xImage = xForm.GetResources().Images[xForm.GetResources().Images.Count];

            xForm.Matrix = new Matrix();
            xForm.BBox = new Rectangle(0, 0, xImage.Width, xImage.Height, true);

            // A PDF image is painted into the unit square, so this cm scales it to its pixel width
            // and height, matching the BBox.
            xForm.Contents.Add(new ConcatenateMatrix(xImage.Width, 0, 0, xImage.Height, 0, 0));
            xForm.Contents.Add(new Do(xImage.Name));

            this.appearanceState.resources.Forms.Add(xForm);
            return xForm.Name;
        }

        // Generate PDF page XForm
        private string CreatePageForm()
        {
            // The form is made from the source page in the target document and registered under a
            // new name.
            var xForm = XForm.CreateInternal(this.imagePage, this.parent.GetPage().InnerDocument);
            this.appearanceState.resources.Forms.Add(xForm);
            return xForm.Name;
        }

        // Generate ExtGState operator for opacity
        private List<Operator> GetOpacityOperators()
        {
            var operators = new List<Operator>();

            // For opacity from 0 up to 1, a new ExtGState dictionary holds the opacity under two
            // looked-up keys plus a type entry. It is wrapped as an indirect object with the next
            // free object number.
            if (this.opacity >= 0 && this.opacity < 1)
            {
                var extGState = new DictionaryNode(this.parent.GetPage().InnerDocument);
                extGState.AddChild(MessageLookup.GetString(1580205998), new NumericValue4(this.opacity));
                extGState.AddChild(MessageLookup.GetString(1580644808), new NumericValue4(this.opacity));
                extGState.AddChild(MessageLookup.GetString(1580725613), new PathReference(MessageLookup.GetString(1580250524)));
                var dictionaryWrapper = new LazyPdfObject(this.parent.GetPage().InnerDocument, this.parent.GetPage().InnerDocument.GetRegistry().NextObjectId(), 0, extGState);
                INamedValueMap gsObject = null;
                // Reuses the resources' existing ExtGState category, or creates an empty one and
                // adds it.
                if (this.appearanceState.resources.Dictionary.ContainsKey(MessageLookup.GetString(1580250524)))
                {
                    gsObject = this.appearanceState.resources.Dictionary[MessageLookup.GetString(1580250524)].GetDictionary();
                }
                else
                {
                    gsObject = new DictionaryNode(this.parent.GetPage().InnerDocument);
                    this.appearanceState.resources.Dictionary.AddChild(MessageLookup.GetString(1580250524), gsObject);
                }

                // Finds a free name of the form GS plus a number. If only GS0 is taken, the loop
                // rebuilds GS0 once, then tries GS1, which is free.
                int i = 0;
                string gsPrefix = "GS";
                string gsName = gsPrefix + i.ToString();
                while (gsObject.ContainsKey(gsName))
                {
                    gsName = gsPrefix + i.ToString();
                    i++;
                }

                // Registering the name here is what lets the GS operator below find the state.
                gsObject.AddChild(gsName, dictionaryWrapper);
                operators.Add(new GS(gsName));
            }

            return operators;
        }

        /// <summary>
        /// Releases all resources used by this image
        /// </summary>
        public void Dispose()
        {
            // Only file-opened streams are disposed, but the reference is dropped in every case.
            if (this.nInitImageStream == true)
            {
                this.imageStream.Dispose();
            }

            this.imageStream = null;
        }

        /// <summary>
        /// Check if dictionaty values is loaded and load them if needed 
        /// </summary>
        private void InitializeDictValues()
        {
            // Values are loaded only once, so changes made to the property dictionary afterwards
            // are not seen.
            if (this.valuesDict != null)
            {
                return;
            }

            this.valuesDict = new Dictionary<string, string>();

            if (this.GetProperties() != null)
            {
                if (this.GetProperties().ContainsKey(ARTIFACT_ATTRIBUTES))
                {
                    var valueProperties = this.GetProperties()[ARTIFACT_ATTRIBUTES].GetDictionary();
                    if (valueProperties != null)
                    {
                        foreach (KeyValuePair<string, IStreamObject> prop in valueProperties)
                        {
                            // Keys and values are stored through ToString, so a later key with the
                            // same text overwrites an earlier one.
                            this.valuesDict[prop.Key.ToString()] = prop.Value.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Gets the value for the specified name.
        /// </summary>
        /// <param name="name">Name of value property which should be taken</param>
        /// <returns>True value for required name or null when value dictionary has not required name</returns>
        public string GetValue(string name)
        {
            // Returns null both for a missing name and when no Attributes dictionary exists.
            InitializeDictValues();

            if (this.valuesDict.ContainsKey(name))
            {
                return this.valuesDict[name];
            }

            return null;
        }

        /// <summary>
        ///  Sets the value for the specified name.
        /// </summary>
        /// <param name="name">Name of value property which should be taken</param>
        /// <param name="value">New value for required property</param>
        public void SetValue(string name, string value)
        {
            this.InitializeDictValues();

            // A null value is ignored and leaves any existing entry in place, but a rebuild is
            // still requested.
            if (value != null)
            {
                this.valuesDict[name] = value;
            }

            UpdateContents();
        }

        /// <summary>
        ///  Remove property for specified name
        /// </summary>
        /// <param name="name">Name of value property which should be taken</param>
        public void RemoveValue(string name)
        {
            this.InitializeDictValues();

            // Removing a name does not request a rebuild.
            this.valuesDict.Remove(name);
        }

        private void UpdateContents()
        {
            // While updates are deferred, only the changed flag is set.
            if (ArtifactCollectionUpdate)
            {
                ArtifactChanged = true;
                return;
            }

            if (this.parent != null)
            {
                // Without a parent nothing happens and the changed flag keeps its value.
                this.parent.Update(this);
                ArtifactChanged = false;
            }
        }

        /// <summary>
        /// Artifact updates begins
        /// </summary>
        public void BeginUpdates()
        {
            // Starts deferral. Setters only mark the artifact as changed until SaveUpdates runs.
            ArtifactCollectionUpdate = true;
        }

        /// <summary>
        /// Artifact save updates
        /// </summary>
        public void SaveUpdates()
        {
            // Ends deferral and applies one rebuild if any setter ran in the meantime.
            ArtifactCollectionUpdate = false;

            if (ArtifactChanged)
            {
                UpdateContents();
            }
        }

        internal virtual void ApplyTo(OperatorCollection operators)
        {
            // Unbalanced page operators get a GSave inserted at index 1 and a GRestore at the end,
            // so the artifact does not inherit leftover state.
            if (!operators.IsBalancedGraphicsState())
            {
                operators.Insert(1, new GSave());
                operators.Add(new GRestore());
            }

            // Background artifacts are inserted at index 1, in front of the GSave just added, so
            // they draw beneath the page content. Other artifacts are appended and draw on top.
            if (IsBackground)
            {
                operators.Insert(1, BuildOperators());
            }
            else
            {
                operators.Add(BuildOperators());
            }
        }

        /// <summary>
        /// Marks artifact as background
        /// </summary>
        public bool IsBackground { get; set; }

        /// <summary>
        /// Create artifact clone
        /// </summary>
        internal virtual Artifact CreateEmpty()
        {
            // Subclasses must override this for CloneArtifact to copy typed artifacts. The base
            // version always throws.
            throw new Exception("Method could not be used");
        }

        internal System.IO.Stream GetImageStream()
        {
            // Returns the stored stream, or serializes Image into a new memory stream rewound to
            // position 0. That stream is cached without the ownership flag, so Dispose does not
            // close it.
            if (imageStream != null)
            {
                return imageStream;
            }

            if (this.Image != null)
            {
                this.imageStream = new System.IO.MemoryStream();
                this.Image.Save(this.imageStream);
                this.imageStream.Seek(0L, System.IO.SeekOrigin.Begin);
                return imageStream;
            }

            return null;
        }

        internal Artifact CopyBasic()
        {
            // The copy reuses cloned operators without GSave and GRestore through newContents, so
            // its build skips property and form generation.
            Artifact destArtifact = new Artifact(ArtifactType.Undefined, ArtifactSubtype.Undefined);

            destArtifact.newContents = new List<Operator>();
            foreach (var obj in contents)
            {
                if (obj is GSave || obj is GRestore)
                {
                    continue;
                }
                destArtifact.newContents.Add(obj.Clone());
            }

            return destArtifact;
        }

        internal virtual Artifact CloneArtifact()
        {
            // The && binds tighter than ||, so this covers any Undefined type, or a Pagination
            // type whose subtype is Undefined.
            if (Type == ArtifactType.Undefined || Subtype == ArtifactSubtype.Undefined && Type == ArtifactType.Pagination)
            {
                return CopyBasic();
            }

            Artifact destArtifact = CreateEmpty();
            destArtifact.IsBackground = IsBackground;

            destArtifact.ArtifactHorizontalAlignment = ArtifactHorizontalAlignment;
            destArtifact.ArtifactVerticalAlignment = ArtifactVerticalAlignment;
            destArtifact.verticalAlignment = verticalAlignment;
            destArtifact.horizontalAlignment = horizontalAlignment;

            destArtifact.rotation = rotation;
            destArtifact.opacity = opacity;

            destArtifact.rightMargin = rightMargin;
            destArtifact.leftMargin = leftMargin;
            destArtifact.topMargin = topMargin;
            destArtifact.bottomMargin = bottomMargin;

            // The copy refers to the same stream object, or to the serialized image stream.
            destArtifact.imageStream = GetImageStream();
            // Reading Text fills lines if needed. Its non-null result is the condition for copying
            // the lines.
            if (Text != null)
            {
                destArtifact.lines = new List<string>();
                foreach (var line in lines)
                {
                    destArtifact.lines.Add(line);
                }
            }
            // The TextState object is shared between the source and the copy, not duplicated.
            destArtifact.TextStateValue = TextStateValue;

            destArtifact.position = position;

            if (Form != null)
            {
                // The source form is imported into the owner document, and its dictionary is kept
                // as the copy's form properties.
                destArtifact.SetFormProperties(GetOwner().GetPage().OwnerDocument.GetOptimizationSettings().ImportObject(Form.GetStreamObject()).GetDictionary());
            }
            return destArtifact;
        }

        internal void DeleteForm()
        {
            // Only a name that resolves to a form is deleted from the resources.
            if (Form != null)
            {
                appearanceState.resources.Forms.Delete(formName);
            }
        }

        private protected DraneZo.Text.Font GetDefaultFont()
        {
            // Looks up a primary font name and then a fallback name. If neither is found it
            // throws, and otherwise the font is loaded from the cache.
            FontFile2 fontFile = FontCatalog.GetInstance().FindFont(MessageLookup.GetString(1580728209));
            if (fontFile == null)
            {
                fontFile = FontCatalog.GetInstance().FindFont(MessageLookup.GetString(1581168584));
                if (fontFile == null)
                {
                    throw new Exception(MessageLookup.GetString(1581168598));
                }
            }

            return new DraneZo.Text.Font(PdfObjectFactory.LoadFontFromCache(fontFile), true);
        }
    }
}
