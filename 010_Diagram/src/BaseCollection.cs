/// <summary>
/// 抽象关系。
/// </summary>
internal abstract class BaseCollection {
    /// <summary>
    /// 关系列表。
    /// </summary>
    private readonly ReferenceTable relationships = new ReferenceTable(string.Empty);
    /// <summary>
    /// 关系类型列表。
    /// </summary>
    private readonly NamedItemCollection9 parts = new NamedItemCollection9();

    /// <summary>
    /// 构造函数。
    /// </summary>
    protected BaseCollection() {

    }

    /// <summary>
    /// 加载关系。
    /// </summary>
    internal void LoadEntries() {
        // Walks every stored part and parses each one whose hpt() equals the relationships
        // namespace string into a relationship table; all other parts are ignored.
        string id;
        foreach (ImagePart rt in parts) {
            if (rt.hpt() == "http://schemas.openxmlformats.org/officeDocument/2006/relationships") {
                // The owner's name comes from stripping two fixed fragments out of the part path.
                // An empty result means the relationships belong to the package root rather than
                // to a part.
                id = rt.hpr().Replace("/Documents/1", string.Empty).Replace("/Document.75cdf290-527f-436e-9619-8dd767c87519", string.Empty);
                if (id == string.Empty) {
                    LoadRelationships(rt, relationships);
                } else {
                    // When no part has the derived name, its relationships are dropped without
                    // notice.
                    var part = (LookupEntry(id));
                    if (part != null) {
                        LoadRelationships(rt, part.hpw());
                    }
                }
            }
        }
    }

    /// <summary>
    /// 加载关系。
    /// </summary>
    /// <param name="e">零件。</param>
    /// <param name="f">关系列表。</param>
    private static void LoadRelationships(ImagePart e, ReferenceTable f) {
        // Each outer iteration stops on one child of the Relationships element. Only Relationship
        // elements are read; anything else is skipped whole.
        XmlRecordReader sh = new XmlRecordReader(e.hpu());
        while (sh.FindElement("Relationships")) {
            string key = sh.CurrentElementName();
            if (key != null && key == "Relationship") {
                // The attribute values are reset for each element, so an attribute missing from
                // one Relationship stays null instead of taking the previous element's value.
                string id = null, type = null, target = null;
                bool external = false;
                while (sh.HasMoreText()) {
                    string attribute = sh.CurrentElementName();
                    if (attribute != null) {
                        switch (attribute) {
                            case "Id":
                                id = sh.CurrentText();
                                break;

                            case "Type":
                                type = sh.CurrentText();
                                break;

                            case "Target":
                                target = sh.CurrentText();
                                break;

                            case "TargetMode":
                                // Only the exact text External marks the target as external; any
                                // other value, or no TargetMode at all, leaves it internal.
                                external = sh.CurrentText() == "External";
                                break;
                        }
                    }
                }

                // One entry is added per Relationship element, in document order, even when some
                // attributes were absent.
                f.Add(id, type, target, external);
            } else {
                sh.SkipElement();
            }
        }
    }

    /// <summary>
    /// 获取关系列表。
    /// </summary>
    /// <returns>关系列表。</returns>
    public NamedItemCollection9 GetEntries() {
        return parts;
    }

    /// <summary>
    /// 获取关系列表。
    /// </summary>
    /// <returns>关系列表。</returns>
    public ReferenceTable GetRootDirectory() {
        return relationships;
    }

    /// <summary>
    /// 通过类型查询关系。
    /// </summary>
    /// <param name="e">关系名字。</param>
    /// <returns>关系列表。</returns>
    public ImagePart FindEntry(string e) {
        // Looks up the part by name through the collection's indexer; LoadEntries, FindChildEntry
        // and AddEntryWithHash all rely on this same name key.
        return parts[e];
    }

    /// <summary>
    /// 通过类型查询关系。
    /// </summary>
    /// <param name="e">关系名字。</param>
    /// <returns>关系列表。</returns>
    public ImagePart LookupEntry(string e) {
        ImagePart part = this.FindEntry(e);
        return part;
    }

    /// <summary>
    /// 标识并创建指向另一个部件的关系。
    /// </summary>
    /// <param name="rt">此部件将依据关系与其连接的部件。</param>
    /// <param name="f">关系的类型。</param>
    /// <returns>关系，</returns>
    public ImagePart FindChildEntry(ImagePart rt, string f) {
        ReferenceTable id;
        string path;
        // A null part stands for the package root: the root table is searched, and targets are
        // resolved against an empty base path.
        bool flag = rt != null;
        if (flag) {
            id = rt.hpw();
            path = rt.hpr();
        } else {
            id = relationships;
            path = string.Empty;
        }

        // Looks up a relationship by type in the chosen table; no match gives null rather than an
        // exception.
        var srt = id.FindEntry(f);
        if (srt == null)
        {
            return null;
        }
        else
        {
            // The stored target is relative to the source part, so it is resolved against that
            // part's path before the part is looked up by name.
            return LookupEntry(ResolvePath(path, srt.GetLocation()));//转为绝对地地址
        }
    }

    /// <summary>
    /// 解析关系信息。
    /// </summary>
    /// <param name="rt">关系。</param>
    /// <param name="f">关系类型。</param>
    /// <returns>关系。</returns>
    /// <exception cref="InvalidOperationException"></exception>
    public ImagePart GetChildEntry(ImagePart rt, string f) {
        ImagePart rel = this.FindChildEntry(rt, f);
        if (rel == null)
        {
            // Unlike FindChildEntry, a missing relationship is an error here, and the message
            // names the requested type.
            throw new System.InvalidOperationException(string.Format("Relationship {0} does not exist", f));
        }
        return rel;
    }

    /// <summary>
    /// 添加关系。
    /// </summary>
    /// <param name="e">零件。</param>
    /// <param name="f">关系类型。</param>
    /// <param name="i">id。</param>
    /// <param name="v">目的地。</param>
    /// <returns>关系。</returns>
    public ImagePart AddEntry(ImagePart e, string f, string i, string v) {
        string relative;
        // Delegates to AddEntryWithHash and discards the relative target it produces.
        ImagePart part = AddEntryWithHash(e, f, i, v, out relative);
        return part;
    }

    /// <summary>
    /// 添加关系。
    /// </summary>
    /// <param name="e">零件。</param>
    /// <param name="f">关系类型。</param>
    /// <param name="i">id。</param>
    /// <param name="v">目的地。</param>
    /// <param name="as">相对地址。</param>
    /// <returns>关系。</returns>
    public ImagePart AddEntryWithHash(ImagePart e, string f, string i, string v, out string @as) {
        // With an owning part, the new part name is resolved against the owner's path; with no
        // owner it is used as given.
        if (e != null) {
            //调整为绝对地址
            f = ResolvePath(e.hpr(), f);
        }
        ImagePart part = new ImagePart(f, i);
        // The part is registered before the relationship is created, so FindEntry can already find
        // the new name.
        parts.Add(part);

        ReferenceTable i2 = e != null ? e.hpw() : relationships;
        //转为相对地地址
        @as = i2.Intern(v, part.hpr(), false);
        return part;
    }

    /// <summary>
    /// 解析零件。
    /// </summary>
    /// <param name="e">零件。</param>
    [ConditionalWrite(true)]
    public virtual void ProcessStream(System.IO.Stream e) {

    }

    /// <summary>
    /// 绝对地址转相对地址。
    /// </summary>
    /// <param name="e">绝对地址。</param>
    /// <param name="f">目标绝对地址。</param>
    /// <returns>相对地址。</returns>
    public static string RelativePath(string e, string f) {
        if (!f.StartsWith("")) {
            return f;
        }
        // value tracks the index of the last slash seen in e, up to and including the first
        // differing character, which marks the end of the shared directory prefix.
        int value = 0;
        int num = System.Math.Min(e.Length, f.Length);
        for (int i = 0; i < num; i++) {
            if (e[i] == '/') {
                value = i;
            }

            if (e[i] != f[i]) {
                break;
            }
        }

        // Example: e = /a/b/c.xml and f = /a/d.xml differ at index 3, and the last slash before
        // that is at 2, so num2 = 3. e has one more slash after that point, giving ../, and f from
        // index 3 adds d.xml, for ../d.xml.
        int num2 = value + 1;
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // Each slash left in e past the shared prefix is one directory level to climb, and is
        // written as ../.
        for (int j = num2; j < e.Length; j++) {
            if (e[j] == '/') {
                stringBuilder.Append("../");
            }
        }

        stringBuilder.Append(f, num2, f.Length - num2);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// 相对路径转绝对路径。
    /// </summary>
    /// <param name="e">绝对路径。</param>
    /// <param name="f">相对路径。</param>
    /// <returns>绝对路径。</returns>
    public static string ResolvePath(string e, string f) {
        if (f.StartsWith(""))
        {
            return f;
        }

        System.Text.StringBuilder stringBuilder;
        // A target that matches a lone slash under DataConversionHelper.EqualsByTextRule resolves
        // to the empty string.
        if (DataConversionHelper.EqualsByTextRule(f, "/"))
        {
            return string.Empty;
        }
        else
        {
            // Resolution starts from the base path's directory and then works through the relative
            // path one ../ at a time.
            stringBuilder = new System.Text.StringBuilder(GetParentDirectory(e));
            int num = 0;
            int num2;
            // IndexOf returns -1 once no ../ remains at or after num, which ends the loop.
            while ((num2 = f.IndexOf("../", num)) >= num) {
                if (num2 > num)
                {
                    // Text before a ../ is appended first, so the next parent step removes it
                    // along with nothing else: x/../y from dir/ goes dir/x/ and then back to dir/.
                    stringBuilder.Append(f.Substring(num, num2 - num));
                }

                // For every ../ consumed, the builder is replaced by its own parent directory.
                stringBuilder = new System.Text.StringBuilder(GetParentDirectory(stringBuilder.ToString()));
                num = num2 + 3;
            }

            // Whatever follows the last ../ is the rest of the path and is appended unchanged.
            stringBuilder.Append(f.Substring(num, f.Length - num));
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// 获取绝对路径的目录部分。
    /// </summary>
    /// <param name="e">绝对路径。</param>
    /// <returns>绝对路径的目录部分。</returns>
    private static string GetParentDirectory(string e) {
        // Strings that DataConversionHelper.HasContent rejects are returned unchanged.
        if (!DataConversionHelper.HasContent(e)) {
            return e;
        }

        if (e == "") {
            return e;
        }

        int num = e.Length - 1;
        int index;
        // Scans backward for the last slash that is not the final character, so a trailing slash
        // counts as part of the last segment: /a/b/c.xml gives /a/b/, and /a/b/ gives /a/.
        for (index = num; index >= 0; index--) {
            if (e[index] == '/' && index < num) {
                return e.Substring(0, index + 1);
            }
        }

        // A path with no such slash has no directory part and yields the empty string.
        return string.Empty;
    }
}
