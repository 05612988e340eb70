/*
 * Parses a page's content stream into Artifact objects and edits that stream when artifacts are
 * added or deleted. ArtifactCollection walks the page operators, and the forms drawn outside any
 * marked block, and picks an Artifact subclass from each marker's properties. Deletions and adds
 * of artifacts owned by another collection are followed by a full reparse, so the list matches the
 * stream again. BackgroundArtifact builds a page-sized fill and optional image and puts them first
 * in the content. BaseActionCollection reads and writes named entries of an action dictionary held
 * by its container.
 */
namespace DraneZo {
    public class ArtifactCollection : System.Collections.Generic.ICollection<Artifact>, System.Collections.Generic.IEnumerable<Artifact>, System.Collections.IEnumerable {
        /// <summary>
        /// Replaced as a whole by Load; holds artifacts in the order CollectArtifacts meets them in
        /// the stream, including those inside forms.
        /// </summary>
        private System.Collections.Generic.List<Artifact> artifacts;
        private Page page;
        private readonly object syncRoot = new object();
        /// <summary>
        /// Parsing runs between BeginOperation and EndOperation, and the finally block makes sure
        /// EndOperation runs even if Load throws.
        /// </summary>
        internal ArtifactCollection(Page page) {
            Document.BeginOperation();
            try {
                this.page = page;
                Load();
            } finally {
                Document.EndOperation();
            }
        }
        public bool IsSynchronized {
            get {
                return false;
            }
        }
        public int Count {
            get {
                return artifacts.Count;
            }
        }
        public object SyncRoot {
            get {
                return syncRoot;
            }
        }
        /// <summary>
        /// Copies in list order from dest[index] onward; if dest is too short, SetValue throws
        /// partway through.
        /// </summary>
        public void CopyTo(Artifact[] dest, int index) {
            foreach (Artifact artifact in artifacts) {
                dest.SetValue(artifact, index++);
            }
        }
        /// <summary>
        /// Accepts either a marked-content block whose first operand is a name equal to the
        /// looked-up marker string, or a marked-content tag with that name. Only the block form can
        /// carry properties, taken from its second operand and turned into a dictionary in the
        /// page's context; otherwise properties stays null.
        /// </summary>
        private bool IsArtifactMarker(Operator op, out INamedValueMap properties) {
            properties = null;
            MarkedContentBlock block = op.GetInternalOperator() as MarkedContentBlock;
            if (block != null && block.GetOperands().Count > 0) {
                PdfValue tag = block.GetOperands()[0];
                if (tag.Kind == ValueKind.Name && tag.GetString() == MessageLookup.GetString(1581168387)) {
                    if (block.GetOperands().Count > 1) {
                        properties = NodeConversion.ToNode(block.GetOperands()[1], GetPage().Context).AsDictionary();
                    }
                    return true;
                }
            }
            MarkedContentTag markedTag = op.GetInternalOperator() as MarkedContentTag;
            if (markedTag != null && markedTag.GetTagName() == MessageLookup.GetString(1581168387)) {
                return true;
            }
            return false;
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return new ArtifactCollection.ArtifactEnumerator(this);
        }
        public System.Collections.Generic.IEnumerator<Artifact> GetEnumerator() {
            return new ArtifactCollection.ArtifactEnumerator(this);
        }
        /// <summary>
        /// The subtype is read from the looked-up key of the marker properties. One of five
        /// looked-up strings selects WatermarkArtifact, BackgroundArtifact, HeaderArtifact,
        /// FooterArtifact or BatesNArtifact. Any other value, including the empty string used when
        /// properties or the key are absent, falls through to CreateGenericArtifact.
        /// </summary>
        private Artifact CreateArtifact(Artifact.ArtifactContext context, System.Collections.Generic.List<Operator> operators, INamedValueMap properties) {
            string subtype = string.Empty;
            if (properties != null) {
                if (properties.ContainsKey(MessageLookup.GetString(1580230355)) && properties[MessageLookup.GetString(1580230355)].GetYuv() != null) {
                    subtype = properties[MessageLookup.GetString(1580230355)].GetYuv().ToString();
                }
            }
            if (subtype == MessageLookup.GetString(1581219273)) {
                return new WatermarkArtifact(this, context, operators, properties);
            }
            if (subtype == MessageLookup.GetString(1580723001)) {
                return new BackgroundArtifact(this, context, operators, properties);
            }
            if (subtype == MessageLookup.GetString(1580673156)) {
                return new HeaderArtifact(this, context, operators, properties);
            }
            if (subtype == MessageLookup.GetString(1580673179)) {
                return new FooterArtifact(this, context, operators, properties);
            }
            if (subtype == MessageLookup.GetString(1581168396)) {
                return new BatesNArtifact(this, context, operators, properties);
            }
            return CreateGenericArtifact(context, operators, properties);
        }
        /// <summary>
        /// Without a recognized subtype, the artifact may still be classed by a second looked-up
        /// key with a specific value plus a list of attached names. If exactly one of two looked-up
        /// names is present, a FooterArtifact or a HeaderArtifact is returned. Both or neither
        /// present gives a plain Artifact.
        /// </summary>
        private Artifact CreateGenericArtifact(Artifact.ArtifactContext context, System.Collections.Generic.List<Operator> operators, INamedValueMap properties) {
            if (properties != null && properties.ContainsKey(MessageLookup.GetString(1580725613)) && properties[MessageLookup.GetString(1580725613)].GetYuv() != null && properties[MessageLookup.GetString(1580725613)].GetYuv().ToString() == MessageLookup.GetString(1581168494) && properties.ContainsKey(MessageLookup.GetString(1581168525)) && properties[MessageLookup.GetString(1581168525)].GetSdl() != null) {
                System.Collections.Generic.List<string> attached = new System.Collections.Generic.List<string>();
                // Entries without a GetYuv value are skipped, so only name-like items count toward
                // the attached list.
                foreach (IStreamObject item in properties[MessageLookup.GetString(1581168525)].GetSdl().Resolve()) {
                    if (!item.HasYuv()) {
                        continue;
                    }
                    attached.Add(item.GetYuv().ToString());
                }
                if (attached.Contains(MessageLookup.GetString(1581168514)) && !attached.Contains(MessageLookup.GetString(1581218582))) {
                    return new FooterArtifact(this, context, operators, properties);
                }
                if (!attached.Contains(MessageLookup.GetString(1581168514)) && attached.Contains(MessageLookup.GetString(1581218582))) {
                    return new HeaderArtifact(this, context, operators, properties);
                }
            }
            return new Artifact(this, context, operators, properties);
        }
        /// <summary>
        /// Walks operators while tracking the transform and the last selected font. It appends one
        /// artifact per outermost marker block to result. Example: BDC(marker), q, BDC, Tj, EMC, Q,
        /// EMC moves depth to 1,1,2,2,1,1,0. All seven operators land in current, and the artifact
        /// is built at the final EMC.
        /// </summary>
        private void CollectArtifacts(Matrix matrix, OperatorCollection operators, Resources resources, System.Collections.Generic.List<Artifact> result) {
            // Counts open BDC/BMC blocks of any kind, so only a marker at depth 0 starts an
            // artifact and nested blocks stay inside it.
            int depth = 0;
            System.Collections.Generic.List<Operator> current;
            bool inArtifact;
            System.Collections.Generic.Stack<Matrix> states;
            XForm form;
            Matrix artifactMatrix;
            string fontName, formName;
            // Set only by IsArtifactMarker at depth 0; nested blocks never overwrite the
            // properties of the artifact being collected.
            INamedValueMap properties = null;
            current = null;
            states = new System.Collections.Generic.Stack<Matrix>();
            artifactMatrix = new Matrix();
            inArtifact = false;
            fontName = string.Empty;
            foreach (Operator op in operators) {
                if (op is DraneZo.Operators.GSave) {
                    // Saves the current matrix so the matching GRestore can bring it back; an
                    // unmatched GRestore on an empty stack leaves the matrix unchanged.
                    states.Push(matrix);
                } else if (op is DraneZo.Operators.SelectFont) {
                    fontName = (op as DraneZo.Operators.SelectFont).Name;
                } else if (op is DraneZo.Operators.GRestore) {
                    if (states.Count > 0) {
                        matrix = states.Pop();
                    }
                } else if (op is DraneZo.Operators.BDC || op is DraneZo.Operators.BMC) {
                    if (depth == 0 && IsArtifactMarker(op, out properties)) {
                        // The transform in force when the marker opens is stored with the
                        // artifact, so later cm operators inside the block do not change it.
                        artifactMatrix = matrix;
                        inArtifact = true;
                        current = new System.Collections.Generic.List<Operator>();
                        current.Add(op);
                    }
                    depth++;
                } else if (op is DraneZo.Operators.EMC) {
                    // Depth returning to 0 ends the outermost block; current and inArtifact are
                    // cleared whether or not that block was an artifact.
                    depth--;
                    if (depth == 0) {
                        if (inArtifact) {
                            current.Add(op);
                            result.Add(CreateArtifact(new Artifact.ArtifactContext(resources, artifactMatrix, fontName), current, properties));
                        }
                        current = null;
                        inArtifact = false;
                    }
                } else if (op is DraneZo.Operators.ConcatenateMatrix) {
                    // The cm matrix is multiplied on the left of the current one, giving the
                    // combined transform for what follows.
                    matrix = (op as DraneZo.Operators.ConcatenateMatrix).Matrix.Multiply(matrix);
                } else if (op is DraneZo.Operators.Do && depth == 0) {
                    formName = (op as DraneZo.Operators.Do).Name;
                    if (resources.Forms.HasName(formName)) {
                        form = resources.Forms[formName];
                        if (form != null) {
                            CollectArtifacts(matrix, form.Contents, form.GetResources(), result);
                        }
                    }
                }
                // After each operator is handled, it is added to the open artifact, except the
                // opening BDC/BMC at depth 1, which was already added when the artifact started.
                // The closing EMC was added above, because depth is already 0 here.
                if (depth > 0 & inArtifact) {
                    if (!(op is DraneZo.Operators.BDC) && !(op is DraneZo.Operators.BMC) || depth > 1) {
                        current.Add(op);
                    }
                }
            }
        }
        /// <summary>
        /// Starts from the page rotation matrix so artifact transforms include page rotation; every
        /// call discards the previous list and its Artifact objects.
        /// </summary>
        private void Load() {
            artifacts = new System.Collections.Generic.List<Artifact>();
            CollectArtifacts(page.RotationMatrix, page.Contents, page.Resources, artifacts);
        }
        /// <summary>
        /// 1-based: index 1 returns artifacts[0]; 0, negatives and anything above Count throw
        /// IndexOutOfRangeException.
        /// </summary>
        public Artifact this[int index] {
            get {
                if (index <= 0 || index > Count) {
                    throw new System.IndexOutOfRangeException(MessageLookup.GetString(1581168529) + Count.ToString());
                }
                return artifacts[index - 1];
            }
        }
        /// <summary>
        /// Pagination artifacts are added only if they apply to this page number, and then as a
        /// clone. Other artifacts are added as the given object.
        /// </summary>
        public void Add(Artifact artifact) {
            PaginationArtifact pagination = artifact as PaginationArtifact;
            if (pagination == null) {
                AddInternal(artifact);
                return;
            }
            if (pagination.AppliesToPage(GetPage().Number)) {
                AddInternal(artifact.CloneArtifact());
            }
        }
        /// <summary>
        /// An artifact owned by another collection is cloned so the original keeps its owner. The
        /// clone is written into this page, and the list is then rebuilt from the stream. Otherwise
        /// the given object itself is owned, given this page's resources and applied, with no
        /// reparse.
        /// </summary>
        private void AddInternal(Artifact artifact) {
            Document.BeginOperation();
            try {
                if (artifact.OwnerCollection != null && artifact.OwnerCollection != this) {
                    Artifact clone = artifact.CloneArtifact();
                    artifacts.Add(clone);
                    // Owner and resources are set before ApplyTo; CreateBackgroundOperators, for
                    // example, reads OwnerCollection to size its rectangle.
                    clone.SetOwner(this);
                    clone.SetResources(GetPage().Resources);
                    clone.ApplyTo(page.Contents);
                    Load();
                    return;
                }
                artifacts.Add(artifact);
                artifact.SetOwner(this);
                artifact.SetResources(GetPage().Resources);
                artifact.ApplyTo(page.Contents);
            } finally {
                Document.EndOperation();
            }
        }
        /// <summary>
        /// Compares with string equality, so a null expectedValue matches artifacts whose GetValue
        /// returns null; results keep collection order.
        /// </summary>
        public System.Collections.Generic.List<Artifact> FindByValue(string name, string expectedValue) {
            System.Collections.Generic.List<Artifact> found = new System.Collections.Generic.List<Artifact>();
            foreach (Artifact artifact in this) {
                string value = artifact.GetValue(name);
                if (expectedValue == value) {
                    found.Add(artifact);
                }
            }
            return found;
        }
        internal Page GetPage() {
            return page;
        }
        public bool IsReadOnly {
            get {
                return false;
            }
        }
        /// <summary>
        /// Scans page operators 1 to Count and returns the 1-based position of the first BDC marker
        /// whose identifier text equals identifier, or -1. BMC markers are not checked because they
        /// carry no properties.
        /// </summary>
        private int FindByIdentifier(string identifier) {
            for (int i = 1; i <= GetPage().Contents.Count; i++) {
                Operator op = GetPage().Contents[i];
                if (op is DraneZo.Operators.BDC) {
                    INamedValueMap properties;
                    if (IsArtifactMarker(op, out properties) && properties.ContainsKey(Artifact.IdentifierKey) && properties[Artifact.IdentifierKey].GetEpg().GetText() == identifier) {
                        return i;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Removes the whole marked block that starts at index by counting BDC/BMC/EMC until depth
        /// returns to 0. Only an operator at index that is a BDC is acted on.
        /// </summary>
        private void DeleteAt(int index) {
            if (GetPage().Contents[index] is DraneZo.Operators.BDC) {
                Operator op;
                int depth = 0;
                System.Collections.Generic.List<Operator> preserved;
                int i = index;
                int position;
                System.Collections.Generic.List<Operator> removed = new System.Collections.Generic.List<Operator>();
                preserved = new System.Collections.Generic.List<Operator>();
                for (; i <= GetPage().Contents.Count; i++) {
                    op = GetPage().Contents[i];
                    removed.Add(op);
                    // Font selections and q/Q operators inside the block are kept and put back
                    // where the block began. This keeps q/Q pairs balanced and keeps the font in
                    // effect for the operators that follow.
                    if (op is DraneZo.Operators.SelectFont) {
                        preserved.Add(op);
                    }
                    if (op is DraneZo.Operators.GSave || op is DraneZo.Operators.GRestore) {
                        preserved.Add(op);
                    }
                    if (op is DraneZo.Operators.BDC || op is DraneZo.Operators.BMC) {
                        depth++;
                    }
                    if (op is DraneZo.Operators.EMC) {
                        depth--;
                    }
                    if (depth == 0) {
                        break;
                    }
                }
                GetPage().Contents.Delete(removed);
                position = index;
                if (preserved.Count != 0) {
                    // InsertRange uses a 0-based list index, so position - 1 puts the kept
                    // operators at the block's old 1-based position. Example: block at 5 with q,
                    // Tf, Q kept puts them at 5, 6 and 7.
                    GetPage().Contents.GetOperatorList2().InsertRange(position - 1, preserved);
                    GetPage().Contents.SetDirty(true);
                    position += preserved.Count;
                }
                // Position differs from index exactly when operators were reinserted, so Refresh
                // runs only after the raw list was changed directly.
                if (position != index) {
                    GetPage().Contents.Refresh();
                }
            }
        }
        /// <summary>
        /// Two operators count as equal when their text forms match, so a freshly parsed copy can
        /// match an operator held by an artifact.
        /// </summary>
        private bool OperatorsEqual(Operator first, Operator second) {
            if (first == null || second == null) {
                return false;
            }
            return first.ToString() == second.ToString();
        }
        /// <summary>
        /// Returns the 1-based start of the first run of page operators whose text forms match
        /// sequence, or -1. Example: Count 10 and a 3-operator sequence try starts 1 to 8, the last
        /// comparing Contents[8..10].
        /// </summary>
        private int FindSequence(System.Collections.Generic.List<Operator> sequence) {
            for (int i = 1; i <= GetPage().Contents.Count - sequence.Count + 1; i++) {
                bool matches = true;
                for (int j = 0; j < sequence.Count; j++) {
                    if (!OperatorsEqual(GetPage().Contents[i + j], sequence[j])) {
                        matches = false;
                        break;
                    }
                }
                if (matches) {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// First trusts the Index cached on the artifact's first operator. It falls back to an
        /// identifier search, or to a sequence search when there is no identifier. When nothing is
        /// found it throws ArgumentException.
        /// </summary>
        private int FindIndex(Artifact artifact) {
            int index = -1;
            index = artifact.Contents[0].Index;
            // The object casts force a reference comparison: the cached index is used only if the
            // same operator object is still at that position.
            if (index == -1 || (object)GetPage().Contents[index] != (object)artifact.Contents[0]) {
                if (artifact.GetIdentifier() != null) {
                    index = FindByIdentifier(artifact.GetIdentifier());
                } else {
                    index = FindSequence(artifact.Contents);
                }
            }
            if (index == -1) {
                throw new System.ArgumentException(MessageLookup.GetString(1581168230));
            }
            return index;
        }
        /// <summary>
        /// After the block is removed, the list is rebuilt, since positions of all later artifacts
        /// may have shifted.
        /// </summary>
        public void Delete(Artifact artifact) {
            int index = FindIndex(artifact);
            DeleteAt(index);
            artifact.DeleteForm();
            Load();
        }
        /// <summary>
        /// The artifact is removed from the stream and then added again through Add, so pagination
        /// artifacts are again filtered by page number.
        /// </summary>
        public void Update(Artifact artifact) {
            Delete(artifact);
            Add(artifact);
        }
        /// <summary>
        /// Same 1-based range as the indexer, but reported as ArgumentException.
        /// </summary>
        public void Delete(int index) {
            if (index < 1 || index > Count) {
                throw new System.ArgumentException(MessageLookup.GetString(1581168529) + Count.ToString());
            }
            Delete(this[index]);
        }
        void System.Collections.Generic.ICollection<Artifact>.Clear() {
            throw new System.NotSupportedException();
        }
        bool System.Collections.Generic.ICollection<Artifact>.Contains(Artifact item) {
            return artifacts.Contains(item);
        }
        /// <summary>
        /// Returns false without touching the stream when item is not in the current list.
        /// </summary>
        bool System.Collections.Generic.ICollection<Artifact>.Remove(Artifact item) {
            if (artifacts.Contains(item)) {
                Delete(item);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reads through the collection's 1-based indexer on each Current call rather than keeping
        /// a snapshot, so a reload during enumeration changes what it returns.
        /// </summary>
        private sealed class ArtifactEnumerator : System.Collections.Generic.IEnumerator<Artifact>, System.Collections.IEnumerator, System.IDisposable {
            private ArtifactCollection collection;
            private int position = -1;
            internal ArtifactEnumerator(ArtifactCollection collection) {
                this.collection = collection;
            }
            object System.Collections.IEnumerator.Current {
                get {
                    // Position is 0-based while the indexer is 1-based; after the first MoveNext
                    // position is 0 and Current returns collection[1].
                    return collection[position + 1];
                }
            }
            public Artifact Current {
                get {
                    return collection[position + 1];
                }
            }
            public bool MoveNext() {
                position++;
                return position < collection.Count;
            }
            public void Reset() {
                position = -1;
            }
            public void Dispose() {
            }
        }
    }
    public class BackgroundArtifact : Artifact {
        /// <summary>
        /// Both settings start empty: no image and Color.Transparent.
        /// </summary>
        private System.IO.Stream backgroundImage;
        private Color backgroundColor = Color.Transparent;
        public BackgroundArtifact() : base(Artifact.ArtifactType.Pagination, Artifact.ArtifactSubtype.Background) {
        }
        internal BackgroundArtifact(ArtifactCollection collection, Artifact.ArtifactContext context, System.Collections.Generic.List<Operator> operators, INamedValueMap properties) : base(collection, context, operators, properties) {
        }
        public Color BackgroundColor {
            get {
                return backgroundColor;
            }
            set {
                backgroundColor = value;
            }
        }
        public System.IO.Stream BackgroundImage {
            get {
                return backgroundImage;
            }
            set {
                backgroundImage = value;
            }
        }
        /// <summary>
        /// Builds the color fill first and the image second, so the image is painted over the fill.
        /// Both cover the page rectangle from the origin with the page's width and height.
        /// </summary>
        private System.Collections.Generic.List<Operator> CreateBackgroundOperators() {
            System.Collections.Generic.List<Operator> result = new System.Collections.Generic.List<Operator>();
            // A fully transparent color (alpha 0) adds no fill operators.
            if (backgroundColor.A != 0d) {
                result.Add(new DraneZo.Operators.SetRGBColor(backgroundColor.ToRgb()));
                result.Add(new DraneZo.Operators.Re(0d, 0d, OwnerCollection.GetPage().Rect.Width, OwnerCollection.GetPage().Rect.Height));
                result.Add(new DraneZo.Operators.Fill());
            }
            if (backgroundImage != null) {
                // The image is passed through export settings as the output stream; the call draws
                // it into the full-page rectangle with no clip or compositing parameters.
                ImageExportSettings settings = new ImageExportSettings();
                settings.SetOutputStream(backgroundImage);
                result.AddRange(OwnerCollection.GetPage().CreateImageOperators(settings, new Rectangle(0d, 0d, OwnerCollection.GetPage().Rect.Width, OwnerCollection.GetPage().Rect.Height, true), (Rectangle)null, (CompositingParameters)null, false, (System.IO.Stream)null, false, 0));
            }
            return result;
        }
        internal override System.Collections.Generic.List<Operator> BuildImageOperators() {
            System.Collections.Generic.List<Operator> result = new System.Collections.Generic.List<Operator>();
            result.AddRange(CreateBackgroundOperators());
            return result;
        }
        /// <summary>
        /// Inserting at position 1 puts the background before all existing page content, so the
        /// rest of the page is painted on top of it.
        /// </summary>
        internal override void ApplyTo(OperatorCollection operators) {
            operators.Insert(1, BuildOperators());
        }
        internal override Artifact CreateEmpty() {
            return new BackgroundArtifact();
        }
        /// <summary>
        /// The clone gets the same Stream object and color value as this artifact; both artifacts
        /// then read the same stream.
        /// </summary>
        internal override Artifact CloneArtifact() {
            BackgroundArtifact clone = (BackgroundArtifact)base.CloneArtifact();
            clone.backgroundImage = backgroundImage;
            clone.backgroundColor = backgroundColor;
            return clone;
        }
    }
    /// <summary>
    /// Action entries live in a child dictionary of the container's dictionary, stored under a
    /// looked-up key.
    /// </summary>
    public abstract class BaseActionCollection {
        internal IChannelState container;
        internal BaseActionCollection(IChannelState container) {
            this.container = container;
        }
        /// <summary>
        /// Returns null when the container has no action dictionary; otherwise the named child is
        /// passed to PdfAction.Create.
        /// </summary>
        internal DraneZo.Annotations.PdfAction GetAction(string name) {
            INamedValueMap actions = CommonHelpers.GetChildNode(container.AsDictionary(), MessageLookup.GetString(1580446593));
            if (actions == null) {
                return null;
            }
            return DraneZo.Annotations.PdfAction.Create(CommonHelpers.GetChildNode(actions, name));
        }
        internal void SetAction(string name, DraneZo.Annotations.PdfAction action) {
            IStreamObject actions = container.AsDictionary()[MessageLookup.GetString(1580446593)];
            // A missing or non-dictionary entry is replaced by a new dictionary. It is wrapped as
            // an indirect object numbered from the registry's next object number with generation
            // 0. The container is cast to DocumentContext, so it must be one.
            if (actions == null || actions.AsDictionary() == null) {
                actions = new DictionaryNode((DocumentContext)container);
                IChannelState reference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)container, container.GetRegistry().GetNextObjectNumber(), 0, actions);
                container.AsDictionary().AddChild(MessageLookup.GetString(1580446593), (IStreamObject)reference);
            }
            // A null action removes the named entry instead of storing it.
            if (action != null) {
                actions.AsDictionary().AddChild(name, (IStreamObject)action.GetObject());
                return;
            }
            actions.AsDictionary().RemoveChild(name);
        }
        /// <summary>
        /// Drops the whole action dictionary, removing every named action at once.
        /// </summary>
        public void RemoveActions() {
            container.AsDictionary().RemoveChild(MessageLookup.GetString(1580446593));
        }
    }
    /// <summary>
    /// ArtifactCollection reads OperatorCollection contents with indexes from 1 to Count, and that
    /// indexing convention is assumed for these operator lists.
    /// </summary>
    public abstract class BaseOperatorCollection : System.Collections.Generic.ICollection<Operator>, System.Collections.Generic.IEnumerable<Operator>, System.Collections.IEnumerable {
        public abstract Operator this[int index] {
            get;
            set;
        }
        public abstract System.Collections.Generic.IEnumerator<Operator> GetEnumerator();
        internal abstract System.Collections.Generic.List<Operator> GetOperatorList();
        public abstract void CopyTo(Operator[] array, int index);
        public abstract int Count {
            get;
        }
        public abstract bool IsReadOnly {
            get;
        }
        public abstract bool IsFastTextExtractionMode {
            get;
        }
        internal abstract void SetFastTextExtractionMode(bool value);
        public abstract void SuppressUpdate();
        public abstract void ResumeUpdate();
        public abstract void Insert(int index, Operator op);
        public abstract void Add(Operator op);
        public abstract bool Remove(Operator item);
        public abstract bool Contains(Operator item);
        public abstract void Clear();
        internal abstract Operator GetOperatorAt(int index);
        internal abstract void Refresh();
        internal abstract void RemoveAt2(int index);
        public abstract void CancelUpdate();
        internal abstract DocumentContext GetContentOwner();
        internal abstract bool HasPendingUpdate();
        /// <summary>
        /// The non-generic enumerator forwards to the generic one, so subclasses implement
        /// enumeration once.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
