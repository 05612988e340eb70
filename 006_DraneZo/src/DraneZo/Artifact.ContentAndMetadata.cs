/*
 * Models one marked-content artifact on a page, either read back from existing content operators
 * or built from new text, an image or a whole page. The internal constructor copies the given
 * operators and Parse picks out the placement matrix, the opacity graphics state and the font and
 * colour of the drawn XForm. Setters store the new content or placement and call Update, which
 * hands the artifact to its collection unless BeginUpdates has deferred it. BuildContents then
 * writes the properties dictionary and emits a BDC/EMC block whose cm and Do draw an XForm made by
 * CreateText, CreateImage or CreatePdfPage. The Do is placed by CalculateMatrix from alignment,
 * margins, rotation and page rotation, and GetValue/SetValue keep extra metadata that
 * BuildContents writes back into the properties.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents PDF artifact object - decorative image or text such as watermark, scheme, logo, arrow, etc.
    /// </summary>
    public partial class Artifact : IDisposable
    {        
        /// <summary>
        /// Owning collection. Update reports changes to it, and BuildContents and the Create*
        /// builders reach the page through collection.hcyr(), so building content needs it to be
        /// set.
        /// </summary>
        internal ArtifactCollection collection;
        /// <summary>
        /// For parsed artifacts this starts as a copy of the source operators. Contents fills it
        /// through BuildContents when null, and each BuildContents run replaces it with the rebuilt
        /// list.
        /// </summary>
        private List<Operator> mOperators = null;

        /// <summary>
        /// Set when a change arrives while updates are locked, so SaveUpdates knows one deferred
        /// Update is still owed.
        /// </summary>
        private bool _updated = false;

        /// <summary>
        /// Resource name that the Do operator draws. The text, image and page setters reset it to
        /// null so BuildDoOperators makes a fresh XForm on the next build.
        /// </summary>
        private string mImageName;
        /// <summary>
        /// Metadata pairs, loaded on first use by EnsureMetadata and written back as a
        /// sub-dictionary of the properties by BuildContents.
        /// </summary>
        private Dictionary<string, string> mPropertyPairs;

        // Unique ID of the artifact
        private string mID = null;

        /// <summary>
        /// The four margins and two alignments are only read by CalculateRectAlignment, and only
        /// when no explicit location is set.
        /// </summary>
        internal Double topMargin;
        internal Double bottomMargin;
        internal Double leftMargin;
        internal Double rightMargin;
        internal HorizontalAlignment horizontalAlignment;
        internal VerticalAlignment verticalAlignment;

        /// <summary>
        /// Null means not yet known; the CustomType getter then tries to read it from the
        /// properties dictionary.
        /// </summary>
        private string _customType;
        /// <summary>
        /// Marked-content properties dictionary, passed in for parsed artifacts or created lazily
        /// by GetProperties.
        /// </summary>
        internal INamedNodeCollection artifactProperties;
        /// <summary>
        /// Text lines. Null means the artifact has no text content, which is how BuildDoOperators
        /// decides whether to call CreateText.
        /// </summary>
        private List<string> _text;
        internal DraneZo.Text.TextState textState;
        /// <summary>
        /// Explicit placement point. When non-null, CalculateRectAlignment returns it as is and
        /// margins and alignment are ignored.
        /// </summary>
        private Point mLocation;
        /// <summary>
        /// Rotation in radians; the Rotation property converts to and from degrees.
        /// </summary>
        private double mRotation;
        internal Stream imageStream;
        /// <summary>
        /// True only when SetImage(string) opened imageStream itself. Only then do SetImage and
        /// Dispose close the stream; caller-supplied streams are left open.
        /// </summary>
        private bool response;
        private Page mPdfXFormPage;
        /// <summary>
        /// Ready-made operator list that BuildContents returns unchanged when set. Only
        /// CopyOperatorsOnly fills it.
        /// </summary>
        private List<Operator> mResultPictureContent;
        /// <summary>
        /// Shared context: the resources that hold the artifact's XForms, a fallback font name and
        /// the context matrix.
        /// </summary>
        private ArtifactContext mAdditionalInfo;
        /// <summary>
        /// The operators found by Parse. Where several of one kind occur, the last one seen wins.
        /// </summary>
        private ConcatenateMatrix mPlacementMatrixOp;
        private Do mPictureOp;
        private SelectFont mFontOp;
        private SetRGBColor mColorOp;
        private GS mGSOp;
        private INamedNodeCollection mFormProperties;
        private bool _isBackground;

        /// <summary>
        /// Builds an artifact from operators already on a page. The order matters: the copy is
        /// patched with a font, the ID is read from the properties, and only then does Parse read
        /// resources through additionalInfo.
        /// </summary>
        internal Artifact(ArtifactCollection collection, ArtifactContext additionalInfo, List<Operator> operators, INamedNodeCollection properties)
        {
            mOperators = new List<Operator>();
            mOperators.AddRange(operators);
            this.collection = collection;

            // Adds a SelectFont ahead of the first text-show operator unless a SelectFont comes
            // first. Example: [BT, Tj, ET] with a font name becomes [BT, Tf(name,1), Tj, ET]. If a
            // SelectFont is met before any text-show operator, the loop stops with -1 and nothing
            // is inserted.
            if (!string.IsNullOrEmpty(additionalInfo.fontName))
            {
                int fontIndex = -1;
                for (int i = 0; i < mOperators.Count; i++)
                {
                    if (mOperators[i] is Operators.SelectFont)
                        break;

                    if (mOperators[i] is Operators.TextShowOperator)
                    {
                        fontIndex = i;
                        break;
                    }
                }
                if (fontIndex != -1)
                    mOperators.Insert(fontIndex, new Operators.SelectFont(additionalInfo.fontName, 1));
            }
            mAdditionalInfo = additionalInfo;
            artifactProperties = properties;
            // The ID is taken from the properties only when the idKey entry exists; otherwise mID
            // stays null and BuildContents writes no ID.
            if (artifactProperties != null && artifactProperties.Contains(idKey))
                mID = artifactProperties[idKey].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591();

            // Parse reads mAdditionalInfo.resources, so it must run after mAdditionalInfo is
            // assigned above.
            Parse();
        } 

        private Matrix mMatrix = new Matrix();
        /// <summary>
        /// 1.0 means fully opaque. CreateContent adds a GS operator only for values from 0 up to
        /// but not including 1.
        /// </summary>
        internal double opacity = 1.0;
        /// <summary>
        /// Substring that CreateText swaps for the page number in every line. A null or empty mask
        /// turns replacement off.
        /// </summary>
        private string mPageNumberReplacementMask = StringTable5.Lookup(-844751025);

        /// <summary>
        /// Initializes a new instance of the Artifact class for artifacts.
        /// </summary>
        public Artifact(string type, string subType)
        {
            this.CustomType = type;
            this.CustomSubtype = subType;
            // Each new artifact gets a fresh GUID string as its ID, which BuildContents writes
            // into the properties under idKey.
            mID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Initializes a new instance of the Artifact class for artifacts.
        /// </summary>
        public Artifact(ArtifactType type, ArtifactSubtype subType)
        {
            // Both setters store the enum member's name as the custom type and subtype string.
            this.Type = type;
            this.Subtype = subType;
            mID = Guid.NewGuid().ToString();
            mAdditionalInfo = new ArtifactContext();
        }

        /// <summary>
        /// Properties key under which BuildContents stores, and EnsureMetadata reads, the metadata
        /// pair dictionary.
        /// </summary>
        private static readonly string IDTypeCollection = StringTable5.Lookup(-844173350);

        internal static readonly string idKey = StringTable5.Lookup(-844173325);
        /// <summary>
        /// Walks Contents once and records placement, opacity and picture data. For a cm operator,
        /// rotation is atan2(B, A) and location is (E, F) of the combined transform. With an
        /// identity context matrix, cm [0 1 -1 0 100 200] gives atan2(1, 0) = π/2, so Rotation
        /// reads 90, and location (100, 200).
        /// </summary>
        private void Parse()
        {
            foreach (Operator op in this.Contents)
            {
                if (op is ConcatenateMatrix)
                {
                    mPlacementMatrixOp = op as ConcatenateMatrix;
                    mMatrix = mPlacementMatrixOp.Matrix;
                    if (mMatrix != null)
                    {
                        mRotation = Math.Atan2(GetTransformMatrix().B, GetTransformMatrix().A);
                        mLocation = new Point(GetTransformMatrix().E, GetTransformMatrix().F);
                    }
                }
                else if (op is GS)
                {
                    // A gs operator sets opacity only when its name is found in the resource
                    // sub-dictionary and that entry has the numeric key read here. Otherwise
                    // opacity keeps its default of 1.0.
                    mGSOp = op as GS;
                    string name = mGSOp.Name;
                    if (mAdditionalInfo.resources.GetDictionary().Contains(StringTable5.Lookup(-845082634)))
                    {
                        INamedNodeCollection extGS = mAdditionalInfo.resources.GetDictionary()[StringTable5.Lookup(-845082634)].__n60ce7a6f460d0f6727ed136b();
                        if (extGS.Contains(name))
                        {
                            INamedNodeCollection ext = extGS[name].__n60ce7a6f460d0f6727ed136b();
                            if (ext != null && ext.Contains(StringTable5.Lookup(-844688473)))
                            {
                                INumericValue ca = ext[StringTable5.Lookup(-844688473)].__n7cd3014c58b48086f2484ecf();
                                opacity = ca.GetDouble();
                            }
                        }
                    }
                }
                else if (op is Do)
                {
                    // For a Do that names a form XObject, the form's own operators are scanned for
                    // font and colour. Reading TextState first creates the default state, and the
                    // form's values then overwrite it.
                    mPictureOp = op as Do;
                    mImageName = mPictureOp.Name;
                    // Parse font and color of XForms 
                    if (mAdditionalInfo.resources.Forms.IsFormXObject(mImageName))
                    {
                        XForm form = mAdditionalInfo.resources.Forms[mImageName];
                        foreach (Operator xformOp in form.Contents)
                        {
                            if (xformOp is SelectFont)
                            {
                                mFontOp = xformOp as SelectFont;
                                this.TextState.Font = form.Resources.Fonts[mFontOp.Name];
                                this.TextState.FontSize = (float)mFontOp.Size;
                            }
                            else if (xformOp is SetRGBColor)
                            {
                                mColorOp = xformOp as SetRGBColor;
                                this.TextState.ForegroundColor = new Color(mColorOp.R, mColorOp.G, mColorOp.B);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Lazily reads the type string from the properties and caches it once found. A value set
        /// through the setter wins and is never replaced by the dictionary value.
        /// </summary>
        public string CustomType
        {
            get
            {
                if (_customType == null)
                {
                    if (GetProperties() != null && GetProperties().Contains(StringTable5.Lookup(-844737472))
                        && GetProperties()[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4() != null)
                        _customType = GetProperties()[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4().ToString();
                }
                return _customType;
            }
            set
            {
                _customType = value;
            }
        }
        string _customSubtype;
        /// <summary>
        /// Works like CustomType, only with the subtype key; it is cached once found and the setter
        /// overrides it.
        /// </summary>
        public string CustomSubtype
        {
            get
            {
                if (_customSubtype == null)
                {
                    if (GetProperties() != null && GetProperties().Contains(StringTable5.Lookup(-845039016))
                        && GetProperties()[StringTable5.Lookup(-845039016)].__n487f7410cdcd3a7db89440b4() != null)
                        _customSubtype = GetProperties()[StringTable5.Lookup(-845039016)].__n487f7410cdcd3a7db89440b4().ToString();
                }
                return _customSubtype;
            }
            set
            {
                _customSubtype = value;
            }
        }
        /// <summary>
        /// Gets or sets the artifact type.
        /// </summary>
        public ArtifactType Type
        {
            // Maps the custom type string to the enum. Any string that matches none of the four,
            // null included, gives Undefined.
            get
            {
                ArtifactType res = ArtifactType.Undefined;
                string customType = this.CustomType;
                if (customType == StringTable5.Lookup(-844173437))
                    res = ArtifactType.Pagination;
                else if (customType == StringTable5.Lookup(-844173422))
                    res = ArtifactType.Layout;
                else if (customType == StringTable5.Lookup(-844767457))
                    res = ArtifactType.Page;
                else if (customType == StringTable5.Lookup(-844740068))
                    res = ArtifactType.Background;
                return res;
            }
            set
            {
                this.CustomType = value.ToString();
            }
        }
        /// <summary>
        /// Gets or sets the artifact subtype.
        /// </summary>
        public ArtifactSubtype Subtype
        {
            get
            {
                // Compares against the same table string used for the Background type, so one
                // string can give Background as both type and subtype. Unmatched or null strings
                // give Undefined.
                ArtifactSubtype res = ArtifactSubtype.Undefined;
                string customSubtype = this.CustomSubtype;
                if (customSubtype == StringTable5.Lookup(-844723721))
                    res = ArtifactSubtype.Header;
                else if (customSubtype == StringTable5.Lookup(-844723718))
                    res = ArtifactSubtype.Footer;
                else if (customSubtype == StringTable5.Lookup(-844187680))
                    res = ArtifactSubtype.Watermark;
                else if (customSubtype == StringTable5.Lookup(-844740068))
                    res = ArtifactSubtype.Background;
                else if (customSubtype == StringTable5.Lookup(-844173403))
                    res = ArtifactSubtype.BatesN;
                return res;
            }
            set
            {
                this.CustomSubtype = value.ToString();
            }
        }

        /// <summary>
        /// Gets list of PDF operators.
        /// </summary>
        public List<Operator> Contents
        {
            // Built on first access for new artifacts; parsed artifacts already have mOperators
            // filled by the constructor.
            get
            {
                if (mOperators == null)
                    mOperators = BuildContents();
                return mOperators;
            }
        }

        /// <summary>
        /// Context matrix followed by the parsed placement cm when there is one; otherwise just the
        /// context matrix, which may be null. CalculateSX checks for that null.
        /// </summary>
        internal Matrix GetTransformMatrix()
        {
            Matrix rMatrix = mAdditionalInfo.matrix;
            if (mPlacementMatrixOp != null)
                rMatrix = mAdditionalInfo.matrix.Multiply(mPlacementMatrixOp.Matrix);
            return rMatrix;
        }

        internal string GetId()
        {
            return mID;
        }

        /// <summary>
        /// Falls back to the Do operator's name when the picture name was cleared or never set.
        /// </summary>
        internal string GetResourceName()
        {
            if (mImageName == null && mPictureOp != null)
                mImageName = mPictureOp.Name;
            return mImageName;
        }

        /// <summary>
        /// Resolves the current picture name to an XForm in the context resources. It gives null
        /// when no name is set or the name is not a form XObject, for example a plain image.
        /// </summary>
        public XForm Form
        {
            get
            {
                return (mImageName != null && mAdditionalInfo.resources.Forms.IsFormXObject(mImageName)) ?
                    mAdditionalInfo.resources.Forms[mImageName] : null;
            }
        }

        internal INamedNodeCollection GetFormProperties()
        {
            return mFormProperties;
        }

        /// <summary>
        /// Set by Clone with properties taken from the source artifact's form.
        /// </summary>
        internal void SetFormProperties(INamedNodeCollection properties)
        {
            mFormProperties = properties;
        }

        /// <summary>
        /// Gets the rectangle of the artifact.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                // Returns null when the context matrix or the form is absent.
                if (mAdditionalInfo.matrix == null || Form == null)
                    return null;
                // The form rectangle is mapped through GetTransformMatrix and then through the
                // context matrix.
                return mAdditionalInfo.matrix.Transform(GetTransformMatrix().Transform(Form.Rectangle));
            }
        }

        /// <summary>
        /// Gets or sets the position of the artifact.
        /// </summary>
        public Point Position
        {
            // Setting the position pins it: CalculateRectAlignment then skips margins and
            // alignment.
            get { return mLocation; }
            set
            {
                mLocation = value;
                Update();
            }
        }

        /// <summary>
        /// Gets or sets the right margin of the artifact.
        /// </summary>
        public double RightMargin
        {
            // The margin and alignment setters do not call Update; new values are used the next
            // time content is built.
            get { return rightMargin; }
            set { rightMargin = value; }
        }

        /// <summary>
        /// Gets or sets the left margin of the artifact.
        /// </summary>
        public double LeftMargin
        {
            get { return leftMargin; }
            set { leftMargin = value; }
        }

        /// <summary>
        /// Gets or sets the top margin of the artifact.
        /// </summary>
        public double TopMargin
        {
            get { return topMargin; }
            set { topMargin = value; }
        }

        /// <summary>
        /// Gets or sets the bottom margin of the artifact.
        /// </summary>
        public double BottomMargin
        {
            get { return bottomMargin; }
            set { bottomMargin = value; }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the artifact.
        /// </summary>
        public HorizontalAlignment ArtifactHorizontalAlignment
        {
            get { return horizontalAlignment; }
            set { horizontalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets the vertical alignment of the artifact.
        /// </summary>
        public VerticalAlignment ArtifactVerticalAlignment
        {
            get { return verticalAlignment; }
            set { verticalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets the rotation angle of the artifact in degrees.
        /// </summary>
        public double Rotation
        {
            // Rounds to whole degrees. For example, 0.5 rad is 28.65° and reads back as 29.
            get { return Math.Round(mRotation * 180 / Math.PI); }
            set
            {
                // Stored in radians; 90 becomes π/2 ≈ 1.5708.
                mRotation = Math.PI * value / 180;
                Update();
            }
        }

        /// <summary>
        /// Uniform scale factor taken as the length of the transform's first column. A = 0.6 and B
        /// = 0.8 give √(0.36 + 0.64) = 1. With no transform matrix it is 1.
        /// </summary>
        private double CalculateSX()
        {
            if (GetTransformMatrix() == null)
                return 1;
            return Math.Sqrt(GetTransformMatrix().A * GetTransformMatrix().A + GetTransformMatrix().B * GetTransformMatrix().B);
        }

        /// <summary>
        /// Returns null when there is no text and an empty string for an empty list. The separator
        /// goes in only after a non-empty result, so ["", "b"] joins to "b" with no separator.
        /// </summary>
        private string JoinLines()
        {
            string result = string.Empty;
            if (_text == null)
                return null;
            foreach (string line in _text)
            {
                if (result != string.Empty)
                    result += StringTable5.Lookup(-844753847);
                result += line;
            }
            return result;
        }

        /// <summary>
        /// Gets or sets the text of the artifact.
        /// </summary>
        public string Text
        {
            // Fills _text once with a single entry, taken from the first source that applies: the
            // properties' text entry, else the text extracted from the Form, else text extracted
            // from Contents. If GetProperties gives null, nothing is filled and the result is
            // null.
            get
            {
                if (_text == null && GetProperties() != null)
                {
                    _text = new List<string>();
                    string textKey = StringTable5.Lookup(-845083830);
                    if (GetProperties().Contains(textKey) && GetProperties()[textKey].__n2bc0fb4f47299868cbbc5282() != null)
                    {
                        _text.Add(GetProperties()[textKey].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591());
                    }
                    else if (Form != null)
                    {
                        ContentProcessor3 processor = new ContentProcessor3(Form);
                        processor.dzkb(string.Empty, false);
                        _text.Add(processor.dzkg());
                    }
                    else
                    {
                        // A SelectFont with the context font name and size 0 is placed before any
                        // ShowText that comes before the first SelectFont, so the text extraction
                        // has a font to work with.
                        List<Operator> operators = new List<Operator>();
                        bool fontSelected = false;
                        foreach (Operator op in Contents)
                        {
                            if (op is Operators.ShowText && !fontSelected)
                                operators.Add(new Operators.SelectFont(mAdditionalInfo.fontName, 0));
                            operators.Add(op);
                            if (op is Operators.SelectFont)
                                fontSelected = true;
                        }
                        ContentProcessor3 processor = new ContentProcessor3(GetCollection().hcyr(), operators);
                        processor.dzkb(string.Empty, false);
                        _text.Add(processor.dzkg());
                    }
                }
                return JoinLines();
            }
            set
            {
                // Replaces all lines with this one string and clears the picture name, so the next
                // build makes a new text form.
                _text = new List<string>() { value };
                mImageName = null;
                Update();
            }
        }

        /// <summary>
        /// Depth-first search through Do operators. A name that resolves to an image ends the
        /// search; otherwise a nested form of the same name is searched the same way, and the first
        /// image found is returned.
        /// </summary>
        private XImage FindImage(XForm form)
        {
            XImage image = null;
            foreach (Operator op in form.Contents)
            {
                if (!(op is Operators.Do))
                    continue;
                string name = (op as Operators.Do).Name;
                image = GetImage(form.GetResources(), name);
                if (image != null)
                    break;
                XForm nestedForm = form.GetResources().Forms[name];
                if (nestedForm != null)
                {
                    image = FindImage(nestedForm);
                    if (image != null)
                        break;
                }
            }
            return image;
        }

        /// <summary>
        /// Any exception from the image lookup becomes null, so callers can fall back to searching
        /// inside forms.
        /// </summary>
        private XImage GetImage(Resources resources, string name)
        {
            try
            {
                return resources.Images[name];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the image of the artifact.
        /// </summary>
        public XImage Image
        {
            get
            {
                // hdrm and hdrn bracket the lookup; the finally block runs hdrn even when the
                // lookup throws.
                Document.hdrm();
                try
                {
                    if (mImageName != null)
                    {
                        // First tries the picture name as a direct image. If that fails and the
                        // name is a form, the image is looked for inside that form.
                        XImage image = GetImage(mAdditionalInfo.resources, mImageName);
                        if (image == null && Form != null)
                            image = FindImage(Form);
                        return image;
                    }
                    return null;
                }
                finally
                {
                    Document.hdrn();
                }
            }
        }

        /// <summary>
        /// Gets or sets the opacity of the artifact.
        /// </summary>
        public double Opacity
        {
            get { return opacity; }
            set
            {
                opacity = value;
                Update();
            }
        }

        internal ArtifactCollection GetCollection()
        {
            return collection;
        }

        internal void SetCollection(ArtifactCollection value)
        {
            collection = value;
        }

        internal Resources GetResources()
        {
            return mAdditionalInfo.resources;
        }

        internal void SetResources(Resources value)
        {
            mAdditionalInfo.resources = value;
        }

        /// <summary>
        /// Creates an empty dictionary on first call when none was supplied and the collection's
        /// hcyr() is available, then keeps returning that same object.
        /// </summary>
        internal INamedNodeCollection GetProperties()
        {
            if (artifactProperties == null && GetCollection() != null && GetCollection().hcyr() != null)
                artifactProperties = new PdfDictionary((INodeContainer)GetCollection().hcyr().hidf);
            return artifactProperties;
        }

        /// <summary>
        /// Copies background and foreground colour, font and size from the FormattedText into a new
        /// TextState.
        /// </summary>
        DraneZo.Text.TextState formatText(DraneZo.Facades.FormattedText formattedText)
        {
            DraneZo.Text.TextState textState = new DraneZo.Text.TextState();
            textState.BackgroundColor = Color.FromRgb(formattedText.hejp());
            textState.ForegroundColor = Color.FromRgb(formattedText.hejo());
            textState.Font = formattedText.hejq();
            textState.FontSize = formattedText.hejr();
            return textState;
        }
        /// <summary>
        /// Takes the lines from formattedText.heja and a state built by formatText. Clearing the
        /// picture name makes the next build draw the new text.
        /// </summary>
        public void SetText(DraneZo.Facades.FormattedText formattedText)
        {
            mImageName = null;
            this._text = formattedText.heja;
            this.textState = formatText(formattedText);
            Update();
        }
        public void SetTextAndState(string text, DraneZo.Text.TextState textState)
        {
            mImageName = null;
            _text = new List<string>();
            _text.Add(text);
            this.textState = textState;
            Update();
        }


        /// <summary>
        /// Gets list of lines. Lines that represent the text as an array of strings
        /// </summary>
        public List<string> Lines
        {
            // Returns the live list. If none existed, an empty one is created, and that non-null
            // list then makes BuildDoOperators call CreateText.
            get
            {
                if (_text == null)
                {
                    _text = new List<string>();
                }
                return _text;
            }
        }

        /// <summary>
        /// Gets or sets state of the text being inserted. TextState defines text properties such as background color, foreground color and font.
        /// </summary>
        public DraneZo.Text.TextState TextState
        {
            get
            {
                // The default state is black text on a transparent background, CreateDefaultFont's
                // font and size TextStamp.hkqm. CreateDefaultFont throws if neither of its fonts
                // is found.
                if (textState == null)
                {
                    // Create default text state
                    textState = new DraneZo.Text.TextState();
                    textState.ForegroundColor = Color.Black;
                    textState.BackgroundColor = Color.Transparent;
                    textState.Font = CreateDefaultFont();
                    textState.FontSize = TextStamp.hkqm;
                }
                return textState;
            }
            set
            {
                textState = value;
                Update();
            }
        }

        /// <summary>
        /// Sets string to be used as a replacement for page number in artifact observer
        /// </summary>
        public void SetPageNumberReplacementString(string value)
        {
            // No Update here; the mask is applied the next time CreateText runs.
            mPageNumberReplacementMask = value;
        }

        /// <summary>
        /// Sets lines array and the text state of the text to be inserted in the artifact.
        /// </summary>
        /// <param name="text">Array of lines.</param>
        /// <param name="textState">State of the inserted text</param>
        public void SetLinesAndState(String[] text, DraneZo.Text.TextState textState)
        {
            // Copies each array element into a new list, so later changes to the array do not
            // reach the artifact.
            mImageName = null;
            _text = new List<string>();
            foreach (string line in text)
                _text.Add(line);
            this.textState = textState;
            Update();
        }

        /// <summary>
        /// Sets stream with image data
        /// </summary>
        /// <param name="imageStream"></param>
        public void SetImage(Stream imageStream)
        {
            // Closes the previous stream only if this artifact opened it. The new stream belongs
            // to the caller, so response is set to false.
            if (response && this.imageStream != null)
                this.imageStream.Dispose();
            mImageName = null;
            this.imageStream = imageStream;
            response = false;
            Update();
        }

        /// <summary>
        /// Sets the name of the image content file that is to be inserted. 
        /// </summary>
        /// <param name="imageName">Name of image file. Image must be jpeg (without alpha-channel)</param>
        public void SetImage(string imageName)
        {
            // Opens the file read-only. Because this artifact owns that stream, response becomes
            // true and Dispose or a later SetImage closes it.
            mImageName = null;
            if (response && imageStream != null)
                imageStream.Dispose();
            imageStream = new FileStream(imageName, 
                FileMode.Open, FileAccess.Read);
            response = true;
            Update();
        }

        public void SetPdfPage(Page page)
        {
            // Clearing the picture name makes BuildDoOperators wrap this page in a new XForm on
            // the next build.
            mImageName = null;
            mPdfXFormPage = page;
            Update();
        }
        /// <summary>
        /// Builds the full marked-content block: BDC with the properties, q, an optional gs, cm and
        /// Do, Q, EMC. A list preset by CopyOperatorsOnly is returned unchanged, and with no
        /// properties dictionary an empty list is returned. The result also becomes the new
        /// Contents.
        /// </summary>
        internal List<Operator> BuildContents()
        {
            if (mResultPictureContent != null)
                return mResultPictureContent;

            List<Operator> result = new List<Operator>();
            if (GetProperties() == null)
                return result;
            // Type and subtype are written into the properties on every build, so edits to
            // CustomType and CustomSubtype appear in the BDC.
            GetProperties().Set(StringTable5.Lookup(-845039016), new PdfName(CustomSubtype));
            GetProperties().Set(StringTable5.Lookup(-844737472), new PdfName(CustomType));

            // Write mPropertyPairs values in BDC

            if ((mPropertyPairs != null) && (mPropertyPairs.Count > 0))
            {
                // The metadata pairs go in as a fresh sub-dictionary of strings, replacing
                // whatever was stored under that key before.
                INamedNodeCollection props = new PdfDictionary((INodeContainer)collection.hcyr().hidf);
                foreach (var p in mPropertyPairs)
                {
                    props.Set(p.Key, new PdfString((INodeContainer)collection.hcyr().hidf, p.Value));
                }
                GetProperties().Set(IDTypeCollection, (PdfObject)props);

                if (Subtype == ArtifactSubtype.Background)
                {
                    // For a background artifact, a rectangle array covering the page is added. A
                    // 612 × 792 page gives [0 0 612 792].
                    IItemList3 rect = new PdfArray2((INodeContainer)collection.hcyr().hidf);

                    rect.Append(new PdfNumber(0.0));
                    rect.Append(new PdfNumber(0.0));
                    rect.Append(new PdfNumber(collection.hcyr().Rect.Width));
                    rect.Append(new PdfNumber(collection.hcyr().Rect.Height));

                    GetProperties().Set(StringTable5.Lookup(-845037437), (PdfObject)rect);
                }
            }

            if (mID != null)
                GetProperties().Set(idKey, new PdfString((INodeContainer)collection.hcyr().hidf, mID));
            // Add XForm matrix to rotate artifacts after page rotation
            mAdditionalInfo.matrix = collection.hcyr().RotationMatrix;

            result.Add(new Operators.BDC(StringTable5.Lookup(-844173400), OperandFormatter.alvl(GetProperties())));
            // The q/Q pair keeps the cm and gs changes inside the block from affecting later page
            // content.
            result.Add(new Operators.GSave());
            result.AddRange(CreateContent());

            result.AddRange(BuildDoOperators());
            result.Add(new Operators.GRestore());
            result.Add(new Operators.EMC());

            mOperators = result;
            return result;
        }

        /// <summary>
        /// Makes a new XForm only when no picture name is set. The sources are checked in the order
        /// text, image stream, page; each one found overwrites the name, so with several set the
        /// page wins, then the image. With no source at all, Do gets an empty name.
        /// </summary>
        internal virtual List<Operator> BuildDoOperators()
        {
            List<Operator> oper = new List<Operator>();
            if (mImageName == null)
            {
                if (_text != null)
                    mImageName = CreateText();
                if (imageStream != null)
                    mImageName = CreateImage();
                if (mPdfXFormPage != null)
                    mImageName = CreatePdfPage();
            }
             
            DraneZo.Matrix matrix = CalculateMatrix();
            oper.Add(new Operators.ConcatenateMatrix(matrix));
            oper.Add(new Operators.Do(mImageName != null ? mImageName : string.Empty));

            return oper;
        }

        /// <summary>
        /// Combines scale, rotation, translation to the aligned position, and the inverse of the
        /// page rotation, in that order of Multiply calls. With zero rotation, scale 1 and an
        /// unrotated page, only a translation by the position is left.
        /// </summary>
        private Matrix CalculateMatrix()
        {
            Matrix matrix = Matrix.Rotation(mRotation);
            Point position = CalculateRectAlignment();
            Matrix translation = new Matrix(1, 0, 0, 1, position.X, position.Y);
            Matrix scale = new Matrix(CalculateSX(), 0, 0, CalculateSX(), 0, 0);
            Matrix invertMatrix = collection.hcyr().RotationMatrix.Reverse();
            return (new Matrix()).Multiply(scale).Multiply(matrix).Multiply(translation).Multiply(invertMatrix);
        }

        /// <summary>
        /// Bounding box of the form named by the picture name, or a zero rectangle when there is no
        /// name or the form has no BBox.
        /// </summary>
        private Rectangle GetRect()
        {
            Rectangle r = null;
            if (mImageName != null)
            {
                r = mAdditionalInfo.resources.Forms[mImageName].BBox;
            }

            if (r == null)
            {
                r = new Rectangle(0, 0, 0, 0);
            }
            return r;
        }

        /// <summary>
        /// Finds where the drawn box's lower-left corner goes on the page. Page size comes from the
        /// page rectangle mapped through its rotation matrix, and box size from the form BBox
        /// scaled by CalculateSX. For centre, right or top alignment, the box's bounds are taken
        /// after rotation by mRotation; for left or bottom alignment only, the unrotated scaled
        /// bounds are used.
        /// </summary>
        private Point CalculateRectAlignment()
        {
            if (mLocation != null)
                return mLocation;
            double x = 0, y = 0;

            Rectangle r = collection.hcyr().RotationMatrix.Transform(collection.hcyr().Rect);

            double minX = 0, minY = 0, maxX = 0, maxY = 0;
            Rectangle frect = new Matrix(CalculateSX(), 0, 0, CalculateSX(), 0, 0).Transform(GetRect());
            minX = frect.LowerLeftX;
            minY = frect.LowerLeftY;
            maxY = frect.UpperRightY;
            maxX = frect.UpperRightX;
            if ((horizontalAlignment == HorizontalAlignment.Center || horizontalAlignment == HorizontalAlignment.Right || verticalAlignment == VerticalAlignment.Center || verticalAlignment == VerticalAlignment.Top))
            {
                bool first = true;

                Matrix matrix = Matrix.Rotation(mRotation);

                // The four corners (0,0), (w,0), (0,h) and (w,h) are rotated, and their extremes
                // form the rotated box's bounding rectangle.
                double[] coeffX = new double[] { 0, frect.Width };
                double[] coeffY = new double[] { 0, frect.Height };

                foreach (double cx in coeffX)
                {
                    foreach (double cy in coeffY)
                    {
                        Point p = new Point(cx, cy);
                        p = matrix.Transform(p);
                        // The first corner seeds min and max so the later comparisons start from a
                        // real point.
                        if (first)
                        {
                            minX = maxX = p.X;
                            minY = maxY = p.Y;
                            first = false;
                            continue;
                        }

                        minX = Math.Min(minX, p.X);
                        maxX = Math.Max(maxX, p.X);
                        minY = Math.Min(minY, p.Y);
                        maxY = Math.Max(maxY, p.Y);

                    }
                }
            }

            Rectangle pitoRect = new Rectangle(minX, minY, maxX, maxY);

            switch (horizontalAlignment)
            {
                case HorizontalAlignment.None:
                case HorizontalAlignment.Left:            
                    x = leftMargin;
                    break;
                case HorizontalAlignment.Center:
                    // Example: page width 600, margins 50 each, box width 100 gives (600 − 50 − 50
                    // − 100) / 2 + 50 = 250. Right alignment gives 600 − 50 − 100 = 450.
                    x = (r.Width - leftMargin - rightMargin - pitoRect.Width) / 2 + leftMargin;
                    break;
                case HorizontalAlignment.Right:
                    x = r.Width - rightMargin - pitoRect.Width;
                    break;
            }
            switch (verticalAlignment)
            {
                case VerticalAlignment.None:
                case VerticalAlignment.Bottom:
                    y = bottomMargin + GetBottomAdjustment(pitoRect.Height);
                    break;
                case VerticalAlignment.Center:
                    y = (r.Height - topMargin - bottomMargin - pitoRect.Height) / 2 + bottomMargin;
                    break;
                case VerticalAlignment.Top:
                    // With the base GetTopAdjustment returning −height, a page height of 800, top
                    // margin 20 and box height 40 give y = 800 − 20 − 40 = 740, so the box's top
                    // sits on the margin.
                    y = r.Height - topMargin + GetTopAdjustment(pitoRect.Height);
                    break;
            }

            // Subtracting the box's own lower-left corner puts its leftmost and lowest points on
            // the target. If rotation moves the box's min X to −30, x is shifted by +30.
            return new Point(r.LowerLeftX + x - pitoRect.LowerLeftX, r.LowerLeftY + y - pitoRect.LowerLeftY);
        }

        /// <summary>
        /// Hook for subclasses. The base class adds nothing to bottom-aligned positions.
        /// </summary>
        internal virtual double GetBottomAdjustment(double val)
        {
            return 0;
        }

        /// <summary>
        /// Hook for subclasses. The base class returns minus the box height, which turns the top
        /// margin line into the lower edge of a top-aligned box.
        /// </summary>
        internal virtual double GetTopAdjustment(double val)
        {
            double val2 = val;
            return -val2;
        }

        /// <summary>
        /// Replaces pagenumber replacement mask in passed in text.
        /// </summary>
        /// <param name="str">String with mask for page numbers representation</param>
        /// <returns>Updated string</returns>
        private string ReplacePageNumberReplacementMask(string str)
        {
            // Every occurrence of the mask is replaced by the collection page's Number, and the
            // string is returned unchanged when the mask is null or empty.
            if (string.IsNullOrEmpty(mPageNumberReplacementMask))
                return str;
            else
                return str.Replace(mPageNumberReplacementMask, GetCollection().hcyr().Number.ToString());            
        }

        /// <summary>
        /// Hook that lets subclasses adjust a newly made form before CreateText or CreateImage
        /// fills it; the base class does nothing.
        /// </summary>
        internal virtual void PrepareForm(XForm xform){}

        private string CreateText()
        {
            XForm form = XForm.hkxu((INodeContainer)collection.hcyr().hidf);
            PrepareForm(form);
            form.Contents.Add(new Operators.BT());

            ITextRange range;
            string fontName = string.Empty;
            double max = 0;
            double x_pos = 0;
            ITextRenderingState font;
            IFontDescriptor descriptor = TextState.Font.ResolveSource();
            FontResourceFactory fontRepository = FontResourceFactory.cqdf(form.GetResources().hitc);
            if (FontFileHelper.euot(descriptor.GetDescription()) && descriptor.GetKind() == FontFormat2.Type1)
            {
                FontObjectRef fontRef;
                FontFileHelper.euou(descriptor.GetDescription(), out fontRef);
                font = fontRepository.cqdh(form.GetResources().hitc, fontRef, out fontName);
            }
            else
                font = fontRepository.__nc80c8f45dc118940dfa98bb2(form.GetResources().hitc, descriptor, TextState.Font.IsEmbedded, TextState.Font.IsSubset, out fontName);
            double offset = font.GetScaledHeight(TextState.FontSize);
            // we need to move start point by height of string or string up base doesn't cross 0! so we move start point by Descent + LineSpacing for string
            form.Contents.Add(new Operators.MoveTextPosition(0, TextState.GetLineHeight() * _text.Count - offset));
            String prevFontName = null;
            foreach (string str in _text)
            {
                // The lookup can change font and fontName for each line through ref. SelectFont is
                // emitted only when the name differs from the previous line's, while the colour is
                // set again for every line.
                FontLookup2.fgds(ReplacePageNumberReplacementMask(str), form.GetResources().hitc, out range, ref font, ref fontName);
                if (prevFontName != fontName)
                {
                    form.Contents.Add(new Operators.SelectFont(fontName, TextState.FontSize));
                    prevFontName = fontName;
                }

                form.Contents.Add(new Operators.SetRGBColor(TextState.ForegroundColor.ToRgb()));
                // Each line first moves down one line height from the raised start point, and then
                // its text run is shown.
                form.Contents.Add(new Operators.MoveTextPosition(0, -TextState.GetLineHeight()));
                int? depth = null;
                int? index = null;
                if (range.__n0381571341fd1b84c8c08ce7() != null)
                {
                    depth = range.__n0381571341fd1b84c8c08ce7().GetDepth();
                    index = range.__n0381571341fd1b84c8c08ce7().GetIndex();
                }
                form.Contents.Add(new Operators.ShowText(-1, new TextOperand(new TextRunInfo(range.GetText(), range.IsEmpty(), range.GetBorder(), depth, index))));

                double taxtWidth = font.MeasureString(range, TextState.FontSize);
                if (x_pos < taxtWidth)
                {
                    x_pos = taxtWidth;
                }

                max += TextState.GetLineHeight();
            }
            form.Contents.Add(new Operators.ET());

            form.BBox = new Rectangle(0.0, 0.0, x_pos, max);
            form.Matrix = new Matrix();

            // The form is registered in the context resources and its name becomes the picture
            // name that the Do operator draws.
            mAdditionalInfo.resources.Forms.Add(form);
            mImageName = form.Name;
            return mImageName;
        }

        /// <summary>
        /// Wraps the image stream in an XForm that scales the unit image square to the image's
        /// pixel size: a 200 × 100 image gives cm [200 0 0 100 0 0] and BBox (0, 0, 200, 100).
        /// </summary>
        private string CreateImage()
        {
            XForm form = XForm.hkxu((INodeContainer)collection.hcyr().hidf);
            PrepareForm(form);
            form.GetResources().Images.Add(imageStream);
            // Reads back the entry at index Count of the form's image list as the image just
            // added.
            DraneZo.XImage ximage = form.GetResources().Images[form.GetResources().Images.Count];

            form.Matrix = new Matrix();
            form.BBox = new Rectangle(0.0, 0.0, ximage.Width, ximage.Height);

            form.Contents.Add(new Operators.ConcatenateMatrix(ximage.Width, 0, 0, ximage.Height, 0, 0));
            form.Contents.Add(new Operators.Do(ximage.Name));

            mAdditionalInfo.resources.Forms.Add(form);
            return form.Name;
        }

        private string CreatePdfPage()
        {
            // Turns the stored page into an XForm through XForm.hkxu and registers it in the
            // context resources.
            XForm form = XForm.hkxu(mPdfXFormPage, (INodeContainer)collection.hcyr().hidf);
            mAdditionalInfo.resources.Forms.Add(form);
            return form.Name;
        }

        /// <summary>
        /// Adds a gs operator only when opacity is in [0, 1). The graphics-state dictionary sets
        /// two numeric entries to that opacity and is stored under the first free name made from a
        /// base string plus a counter. If base+"0" and base+"1" are taken, base+"2" is used.
        /// </summary>
        private List<Operator> CreateContent()
        {
            List<Operator> oper = new List<Operator>();
            if (opacity >= 0 && opacity < 1.0)
            {
                INamedNodeCollection info = new PdfDictionary((INodeContainer)collection.hcyr().hidf);
                info.Set(StringTable5.Lookup(-845047517), new PdfNumber(opacity));
                info.Set(StringTable5.Lookup(-844688473), new PdfNumber(opacity));
                info.Set(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082634)));
                IFlowNode gs = new IPropertyOwner((INodeContainer)collection.hcyr().hidf, collection.hcyr().hidf.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)info);
                string gsname = StringTable5.Lookup(-845082746);
                INamedNodeCollection extGState;

                // The graphics-state sub-dictionary of the resources is created and attached when
                // it is missing, so later artifacts find and extend it.
                if (mAdditionalInfo.resources.hitb.Contains(StringTable5.Lookup(-845082634)))
                {
                    extGState = mAdditionalInfo.resources.hitb[StringTable5.Lookup(-845082634)].__n60ce7a6f460d0f6727ed136b();
                }
                else
                {
                    extGState = new PdfDictionary((INodeContainer)collection.hcyr().hidf);
                    mAdditionalInfo.resources.hitb.Set(StringTable5.Lookup(-845082634), (PdfObject)extGState);
                }

                int index = 0;
                while (extGState.Contains(gsname + index.ToString()))
                    index++;
                gsname += index.ToString();
                extGState.Set(gsname, (PdfObject)gs);
                oper.Add(new Operators.GS(gsname));
            }
            return oper;
        }

        #region IDispose

        /// <summary>
        /// Closes the stream only when this artifact opened it, and drops the reference in every
        /// case.
        /// </summary>
        public void Dispose()
        {
            if (response && imageStream != null)
                imageStream.Dispose();
            imageStream = null;
        }

        #endregion

        /// <summary>
        /// Loads the metadata pairs once. Later calls return at once even if the properties change,
        /// and with no properties the map stays empty.
        /// </summary>
        private void EnsureMetadata()
        {
            if (mPropertyPairs != null)
                return;
            mPropertyPairs = new Dictionary<string, string>();
            if (GetProperties() == null)
                return;
            if (GetProperties().Contains(IDTypeCollection))
            {
                INamedNodeCollection props = GetProperties()[IDTypeCollection].__n60ce7a6f460d0f6727ed136b();
                if (props != null)
                {
                    foreach (KeyValuePair<string, PdfObject> pair in props)
                    {
                        mPropertyPairs[pair.Key.ToString()] = pair.Value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a missing name.
        /// </summary>
        public string GetValue(string name)
        {
            EnsureMetadata();
            if (mPropertyPairs.ContainsKey(name))
                return mPropertyPairs[name];
            return null;
        }
        /// <summary>
        /// A null value leaves the map unchanged, but Update is still called.
        /// </summary>
        public void SetValue(string name, string value)
        {
            EnsureMetadata();
            if (value != null)
                mPropertyPairs[name] = value;
            Update();
        }
        /// <summary>
        /// Removes the entry only from the in-memory map; the stored dictionary changes when
        /// BuildContents runs next.
        /// </summary>
        public void RemoveValue(string name)
        {
            EnsureMetadata();
            mPropertyPairs.Remove(name);
        }

        /// <summary>
        /// While updates are locked, this only marks the artifact dirty. Otherwise it hands the
        /// artifact to its collection, if it has one, and clears the mark.
        /// </summary>
        private void Update()
        {
            if (_lockupdate)
            {
                _updated = true;
            }
            else
            {
                if (collection != null)
                {
                    collection.Update(this);
                    _updated = false;
                }
            }
        }

        private bool _lockupdate;

        /// <summary>
        /// Lock update per artifact. Useful for large number of artifacts.
        /// </summary>
        public void BeginUpdates()
        {
            // Example: after BeginUpdates, setting Text, Rotation and Opacity makes three Update
            // calls that only set the dirty flag, and SaveUpdates then makes one collection
            // update.
            _lockupdate = true;
        }

        /// <summary>
        /// Enable artifact updates
        /// </summary>
        public void SaveUpdates()
        {
            // Unlocks first, so the Update below really reaches the collection; nothing is sent if
            // no change was deferred.
            _lockupdate = false;
            if (_updated)
                Update();
        }

        /// <summary>
        /// Adds this artifact's operators to a page's operator collection. If the existing content
        /// does not balance its save/restore pairs, it is wrapped in GSave at index 1 and GRestore
        /// at the end. Background artifacts are then inserted at index 1, ahead of that wrapper;
        /// others are appended.
        /// </summary>
        internal virtual void ApplyToOperators(OperatorCollection oper)
        {
            if (!oper.IsBalanced())
            {
                // Restore graphics state
                oper.Insert(1, new Operators.GSave());
                oper.Add(new Operators.GRestore());
            }
            if (IsBackground)
                oper.Insert(1, BuildContents());
            else
                oper.Add(BuildContents());
        }

        /// <summary>
        /// Gets or sets value indicating whether artifact is background or not. The background will be added at the beginning of page content instead artifacts and text.
        /// </summary>
        public bool IsBackground { get { return _isBackground; } set { _isBackground = value; } }

        /// <summary>
        /// The base class throws; Clone depends on subclasses overriding this to return a new
        /// instance of their own type.
        /// </summary>
        internal virtual Artifact CreateInstance()
        {
            throw new Exception(StringTable5.Lookup(-844173383));
        }

        /// <summary>
        /// Returns the current stream if there is one. Otherwise it saves the resolved Image into a
        /// new MemoryStream, rewinds it to the start and keeps it as the image stream.
        /// </summary>
        internal Stream GetImageStream()
        {
            if (imageStream != null)
                return imageStream;
            if (Image != null)
            {
                imageStream = new MemoryStream();
                Image.Save(imageStream);
                imageStream.Seek(0, SeekOrigin.Begin);
                return imageStream;
            }
            return null;
        }

        /// <summary>
        /// Makes an artifact of undefined type whose preset operator list holds hhqf() of each
        /// operator except GSave and GRestore. BuildContents then returns that list unchanged.
        /// </summary>
        internal Artifact CopyOperatorsOnly()
        {
            Artifact newArtifact = new Artifact(ArtifactType.Undefined, ArtifactSubtype.Undefined);
            newArtifact.mResultPictureContent = new List<Operator>();
            foreach (var op in mOperators)
            {
                if (op is Operators.GSave || op is Operators.GRestore)
                    continue;
                newArtifact.mResultPictureContent.Add(op.hhqf());
            }
            return newArtifact;
        }
        internal virtual Artifact Clone()
        {
            // Artifacts without a type, and pagination artifacts without a subtype, are copied
            // operator-by-operator instead of being rebuilt.
            if (Type == ArtifactType.Undefined || (Subtype == ArtifactSubtype.Undefined && Type == ArtifactType.Pagination))
                return CopyOperatorsOnly();

            Artifact result = CreateInstance();
            result.IsBackground = this.IsBackground;
            result.ArtifactHorizontalAlignment = this.ArtifactHorizontalAlignment;
            result.ArtifactVerticalAlignment = this.ArtifactVerticalAlignment;
            result.verticalAlignment = this.verticalAlignment;
            result.horizontalAlignment = this.horizontalAlignment;
            result.mRotation = mRotation;
            result.opacity = opacity;
            result.rightMargin = rightMargin;
            result.leftMargin = leftMargin;
            result.topMargin = topMargin;
            result.bottomMargin = bottomMargin;
            result.imageStream = GetImageStream();           
            // Reading Text fills _text lazily, so the loop below copies the lines even if they had
            // not been loaded yet.
            if (this.Text != null)
            {
                result._text = new List<string>();
                foreach (string str in _text)
                    result._text.Add(str);
            }
            // The text state and location objects are assigned directly rather than rebuilt field
            // by field.
            result.textState = textState;
            result.mLocation = mLocation;
            if (Form != null)
                result.SetFormProperties(GetCollection().hcyr().hide.GetResourceOptimizer().fazb((PdfObject)Form.hkxp()).__n60ce7a6f460d0f6727ed136b());
            return result;
        }

        internal void DeleteForm()
        {
            // Removes the form only when the current picture name resolves to a form XObject in
            // the context resources.
            if (this.Form != null)
            {
                this.mAdditionalInfo.resources.Forms.Delete(this.mImageName);
            }
        }

        /// <summary>
        /// Function for loading font for artifacts
        /// </summary>
        private protected DraneZo.Text.Font CreateDefaultFont()
        {
            // Tries a first font name, then a second one, and throws if neither font file is
            // found.
            FontFile3 fontStream = FontNameNormalizer.fysq().fysy(StringTable5.Lookup(-844734844));
            if (fontStream == null)
            {
                fontStream = FontNameNormalizer.fysq().fysy(StringTable5.Lookup(-844175263));
                if (fontStream == null)
                    throw new Exception(StringTable5.Lookup(-844175237));
            }

            return new DraneZo.Text.Font(PdfObjectFactory.fqaa(fontStream), true);
        }

        internal sealed partial class ArtifactContext
        {
            /// <summary>
            /// BuildContents replaces matrix with the page rotation matrix, and the Create*
            /// builders add their forms to resources.
            /// </summary>
            internal Resources resources;
            internal string fontName;
            internal Matrix matrix;

            internal ArtifactContext(Resources resources, Matrix matrix, string fontName)
            {
                this.resources = resources;
                this.fontName = fontName;
                this.matrix = matrix;
            }
        }

        internal sealed class ArtifactStyle
        {
            private System.Drawing.Color color;
            private string text;
            private double size;
        }

        /// <summary>
        /// Subtypes of the artifact.
        /// </summary>
        public enum ArtifactSubtype
        {
            /// <summary>
            /// Values are explicit. Undefined, 4 in both enums, is what the Type and Subtype
            /// getters return for unmatched strings.
            /// </summary>
            Header = 0,
            Footer = 1,
            Watermark = 2,
            Background = 3,
            Undefined = 4,
            BatesN = 5,
        }

        /// <summary>
        /// Types of the artifact.
        /// </summary>
        public enum ArtifactType
        {
            Pagination = 0,
            Layout = 1,
            Page = 2,
            Background = 3,
            Undefined = 4,
        }
    }
}
