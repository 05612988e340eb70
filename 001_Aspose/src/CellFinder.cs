/*
 * Decides whether one cell of a Cells collection matches a find request. The constructor turns the
 * search value and FindOptions into up to two matchers, a text matcher from CreateMatcher and a
 * typed matcher for numbers, dates, booleans, error codes or strings, and it turns on a style
 * check with a per-style result cache when a Style is given. Matches is then called for each
 * candidate cell with a tree node and an index. It resets the shared valueBuffer, tests the style
 * first, then reads the cell as the LookInType demands and passes the record to MatchesValue or to
 * the comment and formula text paths. currentValue, valueBuffer and the cached row are shared by
 * every call on one instance.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed partial class CellFinder : IMatcher {
    /// <summary>
    /// Builds the matchers once, so that each cell only has to be compared. A null value leaves
    /// both matchers null. After the style check, Values and Formulas then accept any non-empty
    /// cell, Comments accepts any cell with a comment and OnlyFormulas accepts any formula cell.
    /// </summary>
    internal CellFinder(Cells cells, object value, FindOptions options) {
        this.cells = cells;
        this.rows = cells.Rows;
        this.options = options;
        this.valueBuffer = new CellRecord4();
        // currentValue starts as the buffer and is later replaced by whatever record a read
        // returns, which may be a different object.
        this.currentValue = this.valueBuffer;
        IComparableName textMatcher = null;
        CellFinder.IValueMatcher valueMatcher = null;
        if (value != null) {
            Workbook workbook = this.cells.cbnq().cjet();
            // Comment and formatted-value searches compare only text, so no typed matcher is made
            // for them.
            if (options.LookInType == LookInType.Comments || options.LookInType == LookInType.FormattedValues) {
                textMatcher = CellFinder.CreateMatcher(value.ToString(), this.options, workbook);
            } else if (this.valueBuffer.bwag(Type.GetTypeCode(value.GetType()), value, false)) {
                // A text matcher is added when the type need not match or when formulas are
                // searched, so the value can also be found as formula text or as a string.
                if (!options.ValueTypeSensitive || options.LookInType == LookInType.Formulas || options.LookInType == LookInType.OnlyFormulas) {
                    textMatcher = CellFinder.CreateMatcher(value.ToString(), this.options, workbook);
                }
                switch (this.valueBuffer.bwad) {
                    case ValueKind5.Number:
                        valueMatcher = new CellFinder.DoubleValueMatcher(this, (double)this.valueBuffer.bwae);
                        break;
                    case ValueKind5.Integer:
                        // Integer payloads are turned into a double by NumberCodec2.DecodeDouble,
                        // so one DoubleValueMatcher serves both kinds.
                        valueMatcher = new CellFinder.DoubleValueMatcher(this, NumberCodec2.DecodeDouble((int)this.valueBuffer.bwae));
                        break;
                    case ValueKind5.Boolean:
                        valueMatcher = new CellFinder.BoolValueMatcher(this, (bool)this.valueBuffer.bwae);
                        break;
                    case ValueKind5.Error:
                        valueMatcher = new CellFinder.ByteValueMatcher(this, (byte)this.valueBuffer.bwae);
                        break;
                }
            } else if (this.valueBuffer.bwad == ValueKind5.String) {
                textMatcher = CellFinder.CreateMatcher(value.ToString(), this.options, workbook);
                if (options.ValueTypeSensitive) {
                    valueMatcher = new CellFinder.StringValueMatcher(this);
                } else {
                    CellItem item = CellFormatHelper2.TryFindStyle((string)value, workbook.Settings.ciwy());
                    if (item != null) {
                        if (item.ppg() == CellValueType.IsNumeric) {
                            valueMatcher = new CellFinder.DoubleValueMatcher(this, (double)item.agkd());
                        } else if (item.ppg() == CellValueType.IsDateTime) {
                            bool date1904 = workbook.Settings.Date1904;
                            // Dates are compared as serial numbers made with the workbook's
                            // Date1904 setting, which the matcher also keeps.
                            valueMatcher = new CellFinder.DateValueMatcher(this, CellsHelper.GetDoubleFromDateTime((DateTime)item.agkd(), date1904), date1904);
                        }
                    }
                }
            } else if (this.valueBuffer.bwad == ValueKind5.Number) {
                textMatcher = CellFinder.CreateMatcher(value.ToString(), this.options, workbook);
                bool date1904 = workbook.Settings.Date1904;
                valueMatcher = new CellFinder.DateValueMatcher(this, CellsHelper.GetDoubleFromDateTime((DateTime)this.valueBuffer.bwae, date1904), date1904);
            } else {
                textMatcher = CellFinder.CreateMatcher(value.ToString(), this.options, workbook);
            }

            // The matchers hold their own copies of the target (value types or computed doubles),
            // so the buffer can be reset and reused for cell reads.
            this.valueBuffer.bwag(0);
        }

        this.textMatcher = textMatcher;
        this.valueMatcher = valueMatcher;
        this.styleTable = cells.cbnq().cjfi();
        // Comment searches ignore style; otherwise a given Style turns on style filtering with a
        // cache keyed by style index.
        if (options.LookInType != LookInType.Comments && options.Style != null) {
            this.matchStyle = true;
            if (options.Style.chyv() == null) {
                options.Style.chyq(cells.cbnq());
            }
            this.styleMatchCache = new Hashtable();
        } else {
            this.matchStyle = false;
            this.styleMatchCache = null;
        }
    }

    /// <summary>
    /// Builds a Cell for position index of node through a new Row over the same cells and rows.
    /// </summary>
    private Cell CreateCell(TreeNode node, int index) {
        return new Cell(new Row(this.cells, this.rows, node, false), index);
    }

    private Cell CreateCell(TreeNode node, int index, CellRecord4 record, bool flag) {
        return new Cell(new Row(this.cells, this.rows, node, false), index, record, flag);
    }

    /// <summary>
    /// Created on the first formula text comparison and kept for the finder's life, so all formula
    /// text is rendered with the same options.
    /// </summary>
    private void EnsureFormatOptions() {
        this.formatOptions = new FormatOptions(this.cells.cbmq, 0, false) {
            adrt = false
        };
        this.formatOptions.adrz();
    }

    /// <summary>
    /// Called once per candidate cell. valueBuffer.bwac holds the cell's style index and -1 marks
    /// it as unresolved, so it is reset first, and CacheRowIndex fills it on demand. Style is
    /// tested before the value because its result is cached per style index.
    /// </summary>
    public bool Matches(TreeNode node, int index) {
        this.valueBuffer.bwac = -1;
        if (this.matchStyle) {
            // The style path reads the record with mode 3 because CacheRowIndex may need its bwac
            // and bwab.
            this.currentValue = node.ReadValueAt(index, this.valueBuffer, 3);
            if (!this.MatchesStyle(node)) {
                return false;
            }
            // A style-only search succeeds here without comparing the value.
            if (this.valueMatcher == null && this.textMatcher == null) {
                return true;
            }
        }

        switch (this.options.LookInType) {
            case LookInType.Comments:
                // The comment is looked up by the node's depth and the cell's position, not
                // through the value record.
                Comment comment = this.cells.cbmq.ciym[node.GetDepth(), node.FindPosition(index)];
                if (comment == null) {
                    return false;
                }
                // With no search text, any comment counts as a hit.
                if (this.textMatcher == null) {
                    return true;
                }
                // When threaded replies exist, only their cihs texts are tested and the plain Note
                // is ignored; one hit among them is enough.
                if (comment.ccwo != null && comment.ccwo.Count > 0) {
                    for (int i = 0; i < comment.ccwo.Count; i++) {
                        ThreadedComment threadedComment = (ThreadedComment)comment.ccwo[i];
                        if (this.textMatcher.nlr(threadedComment.cihs)) {
                            return true;
                        }
                    }

                    return false;
                }

                return this.textMatcher.nlr(comment.Note);
            case LookInType.Formulas:
                // ExchangeValue may return a record other than the buffer; None marks an empty
                // cell, which never matches.
                this.currentValue = node.ExchangeValue(index, this.valueBuffer);
                if (this.currentValue.bwad == ValueKind5.None) {
                    return false;
                }
                if (this.currentValue.bwad == ValueKind5.Formula) {
                    if (this.textMatcher == null) {
                        return true;
                    }
                    
                    if (this.formatOptions == null) {
                        this.EnsureFormatOptions();
                    }
                    // The formula is rendered to text with formatOptions and compared as text; the
                    // typed matchers play no part here.
                    FormulaCell formulaCell = (FormulaCell)this.currentValue.bwae;
                    return this.textMatcher.nlr(formulaCell.avde(this.formatOptions, true));
                } else {
                    // A second read with mode 3 happens only when ExchangeValue handed back the
                    // shared buffer and the style path has not already done that read at the start
                    // of the call.
                    if (this.currentValue == this.valueBuffer && !this.matchStyle) {
                        this.currentValue = node.ReadValueAt(index, this.valueBuffer, 3);
                    }
                    return this.MatchesValue(node);
                }
            case LookInType.Values:
                this.currentValue = node.ExchangeValue(index, this.valueBuffer);
                if (this.currentValue.bwad == ValueKind5.None) {
                    return false;
                }
                if (this.currentValue == this.valueBuffer && !this.matchStyle) {
                    this.currentValue = node.ReadValueAt(index, this.valueBuffer, 3);
                }
                return this.MatchesValue(node);
            case LookInType.ValuesExcludeFormulaCell:
                // GetColumn gives the cell's kind, so formula and empty cells are rejected before
                // any read.
                ValueKind5 valueKind = node.GetColumn(index);
                if (valueKind == ValueKind5.Formula || valueKind == ValueKind5.None) {
                    return false;
                }
                this.currentValue = node.ReadValueAt(index, this.valueBuffer, 7);
                return this.MatchesValue(node);
            case LookInType.OriginalValues:
                this.currentValue = node.ReadValueAt(index, this.valueBuffer, 5);
                return this.MatchesValue(node);
            case LookInType.FormattedValues:
                this.currentValue = node.ReadValueAt(index, this.valueBuffer, 7);
                return this.MatchesValue(node);
            case LookInType.OnlyFormulas:
                if (node.GetColumn(index) == ValueKind5.Formula) {
                    if (this.textMatcher == null) {
                        return true;
                    }
                    
                    if (this.formatOptions == null) {
                        this.EnsureFormatOptions();
                    }
                    // The item is fetched directly because only formula cells reach this point.
                    FormulaCell formulaCell = (FormulaCell)node.GetItem(index);
                    return this.textMatcher.nlr(formulaCell.avde(this.formatOptions, true));
                }
                return false;
        }

        // Any LookInType not listed never matches.
        return false;
    }

    /// <summary>
    /// Resolves the current cell's style index into valueBuffer.bwac. It returns at once when the
    /// index is already known and copies it from the current record if that record carries one.
    /// Otherwise it computes the index with Cell.cbjy from the row index and the record's bwab.
    /// </summary>
    internal void CacheRowIndex(TreeNode node) {
        if (this.valueBuffer.bwac > -1) {
            return;
        }
        if (this.currentValue.bwac > -1) {
            this.valueBuffer.bwac = this.currentValue.bwac;
            return;
        }
        // Row.chnw is called only when the node changes, so a run of cells in the same row reuses
        // cachedRowIndex.
        if (node != this.cachedRow) {
            this.cachedRowIndex = Row.chnw(node);
            this.cachedRow = node;
        }

        this.valueBuffer.bwac = Cell.cbjy(this.cells, this.cachedRowIndex, (int)this.currentValue.bwab);
    }

    /// <summary>
    /// With ValueTypeSensitive, only the typed matcher decides, and a missing one accepts.
    /// Otherwise a typed hit wins, and after that the text matcher decides. A missing text matcher
    /// means no value was given, so the cell passes.
    /// </summary>
    private bool MatchesValue(TreeNode node) {
        if (this.options.ValueTypeSensitive) {
            return this.valueMatcher == null || this.valueMatcher.IsMatch(node);
        }
        if (this.valueMatcher != null && this.valueMatcher.IsMatch(node)) {
            return true;
        }
        if (this.textMatcher == null) {
            return true;
        }
        // Original values and values in formula searches are compared as the text that bwag(true,
        // settings) makes from the record, without the cell's style.
        if (this.options.LookInType == LookInType.OriginalValues || this.options.LookInType == LookInType.Formulas) {
            return this.textMatcher.nlr(this.currentValue.bwag(true, this.cells.cbnq().cjet().Settings));
        }
        // Other searches compare the text Cell.cbjy builds from the cell's style and record, so
        // the style index is resolved first.
        if (this.valueBuffer.bwac < 0) {
            this.CacheRowIndex(node);
        }

        return this.textMatcher.nlr(Cell.cbjy(this.cells, this.styleTable.yan(this.valueBuffer.bwac), this.currentValue));
    }

    /// <summary>
    /// Results are cached per style index because cells sharing a style give the same answer for
    /// the fixed criteria.
    /// </summary>
    private bool MatchesStyle(TreeNode node) {
        if (this.valueBuffer.bwac < 0) {
            this.CacheRowIndex(node);
        }

        object obj = this.styleMatchCache[this.valueBuffer.bwac];
        // Stored values are boxed bools and never null, so null means the index is unseen, and the
        // Add below cannot meet a duplicate key.
        if (obj != null) {
            return (bool)obj;
        }
        bool flag = this.IsStyleMatch(this.styleTable.yan(this.valueBuffer.bwac), this.options.Style);
        this.styleMatchCache.Add(this.valueBuffer.bwac, flag);
        return flag;
    }

    /// <summary>
    /// Only properties flagged as modified in criteria are compared, so criteria with no flags
    /// match every style. The Font, Borders and CellShading flags gate their groups: for example,
    /// FontName is checked only when Font is also flagged. A true result from bfat counts as a
    /// difference, and a true result from cbif counts as equality.
    /// </summary>
    private bool IsStyleMatch(Style style, Style criteria) {
        if (criteria.IsModified(StyleModifyFlag.Font)) {
            if (criteria.IsModified(StyleModifyFlag.FontName) && style.Font.Name != criteria.Font.Name) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.FontSize) && style.Font.Size != criteria.Font.Size) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.FontColor) && style.Font.cetw().bfat(criteria.Font.cetw())) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.FontItalic) && style.Font.IsItalic != criteria.Font.IsItalic) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.FontWeight) && style.Font.cfer() != criteria.Font.cfer()) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.FontUnderline) && style.Font.Underline != criteria.Font.Underline) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.FontScript) && style.Font.cfeq() != criteria.Font.cfeq()) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.FontStrike) && style.Font.IsStrikeout != criteria.Font.IsStrikeout) {
                return false;
            }
        }

        if (criteria.IsModified(StyleModifyFlag.Borders)) {
            // Each border side is compared only when its own flag is set, and cbif decides
            // equality for that whole border.
            if (criteria.IsModified(StyleModifyFlag.LeftBorder) && !style.Borders[BorderType.LeftBorder].cbif(criteria.Borders[BorderType.LeftBorder])) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.RightBorder) && !style.Borders[BorderType.RightBorder].cbif(criteria.Borders[BorderType.RightBorder])) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.TopBorder) && !style.Borders[BorderType.TopBorder].cbif(criteria.Borders[BorderType.TopBorder])) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.BottomBorder) && !style.Borders[BorderType.BottomBorder].cbif(criteria.Borders[BorderType.BottomBorder])) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.DiagonalUpBorder) && !style.Borders[BorderType.DiagonalUp].cbif(criteria.Borders[BorderType.DiagonalUp])) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.DiagonalDownBorder) && !style.Borders[BorderType.DiagonalDown].cbif(criteria.Borders[BorderType.DiagonalDown])) {
                return false;
            }
        }

        if (criteria.IsModified(StyleModifyFlag.CellShading)) {
            if (criteria.IsModified(StyleModifyFlag.Pattern) && style.Pattern != criteria.Pattern) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.ForegroundColor) && style.chxw.bfat(criteria.chxw)) {
                return false;
            }
            if (criteria.IsModified(StyleModifyFlag.BackgroundColor) && style.chxv.bfat(criteria.chxv)) {
                return false;
            }
        }

        if (criteria.IsGradient && style.chxw.bfat(criteria.chxw)) {
            return false;
        }
        if (criteria.IsModified(StyleModifyFlag.HorizontalAlignment)) {
            if (style.chyn != criteria.chyn) {
                return false;
            }
            if (style.chxw.bfat(criteria.chxw)) {
                return false;
            }
            if (style.chxv.bfat(criteria.chxv)) {
                return false;
            }
        }

        if (criteria.IsModified(StyleModifyFlag.VerticalAlignment) && style.VerticalAlignment != criteria.VerticalAlignment) {
            return false;
        }
        if (criteria.IsModified(StyleModifyFlag.Rotation) && style.RotationAngle != criteria.RotationAngle) {
            return false;
        }
        if (criteria.IsModified(StyleModifyFlag.Indent) && style.IndentLevel != criteria.IndentLevel) {
            return false;
        }
        if (criteria.IsModified(StyleModifyFlag.NumberFormat)) {
            // The number format matches only when both Number and chzf() agree.
            if (style.Number != criteria.Number) {
                return false;
            }
            if (style.chzf() != criteria.chzf()) {
                return false;
            }
        }

        return !criteria.IsModified(StyleModifyFlag.WrapText) || style.IsTextWrapped == criteria.IsTextWrapped;
    }

    /// <summary>
    /// Regex mode returns before any wildcard handling, so even empty text gets a RegexTextMatcher.
    /// The text is used as the pattern as it stands, with a StringTable string added on the open
    /// side or sides for StartWith, Contains and EndWith.
    /// </summary>
    internal static IComparableName CreateMatcher(string text, FindOptions options, Workbook workbook) {
        switch (options.LookAtType) {
            case LookAtType.StartWith:
                if (options.RegexKey) {
                    return new RegexTextMatcher(text + StringTable.xjd(-301395503), options.CaseSensitive);
                }
                break;
            case LookAtType.Contains:
                if (options.RegexKey) {
                    return new RegexTextMatcher(StringTable.xjd(-301395503) + text + StringTable.xjd(-301395503), options.CaseSensitive);
                }
                break;
            case LookAtType.EndWith:
                if (options.RegexKey) {
                    return new RegexTextMatcher(StringTable.xjd(-301395503) + text, options.CaseSensitive);
                }
                break;
            default:
                if (options.RegexKey) {
                    return new RegexTextMatcher(text, options.CaseSensitive);
                }
                break;
        }

        // In wildcard mode, empty text and a lone '~' get FlagExpression(false) and a lone '*'
        // gets FlagExpression(true). A lone '?' gets a length-1 matcher whose type depends on
        // EntireContent.
        if (text.Length < 1) {
            return new FlagExpression(false);
        }
        if (text.Length == 1) {
            switch (text[0]) {
                case '*':
                    return new FlagExpression(true);
                case '?':
                    if (options.LookAtType == LookAtType.EntireContent) {
                        return new FixedLengthPattern(1);
                    }
                    return new FixedLengthConstraint(1);
                case '~':
                    return new FlagExpression(false);
                default:
                    // Any other single character skips wildcard parsing and goes to a plain text
                    // matcher, so 'a' with Contains becomes a ContainsMatcher.
                    return CellFinder.CreateSimpleMatcher(text, options, workbook);
            }
        }
        // Longer text is padded with a StringTable string on the open side or sides and parsed by
        // CellCriteria.ambr with the workbook's globalization settings.
        switch (options.LookAtType) {
            case LookAtType.StartWith:
                text += StringTable.xjd(-301358173);
                break;
            case LookAtType.Contains:
                text = StringTable.xjd(-301358173) + text + StringTable.xjd(-301358173);
                break;
            case LookAtType.EndWith:
                text = StringTable.xjd(-301358173) + text;
                break;
        }

        return CellCriteria.ambr(text, options.CaseSensitive, 2, workbook.cirt.GlobalizationSettings);
    }

    /// <summary>
    /// Chooses a plain matcher by LookAtType; EntireContent and any other value fall through to
    /// CultureAwareText.
    /// </summary>
    private static IComparableName CreateSimpleMatcher(string text, FindOptions options, Workbook workbook) {
        switch (options.LookAtType) {
            case LookAtType.StartWith:
                return new StartsWithMatcher(text, options.CaseSensitive, workbook.cirt.GlobalizationSettings);
            case LookAtType.Contains:
                return new ContainsMatcher(text, options.CaseSensitive, workbook.cirt.GlobalizationSettings);
            case LookAtType.EndWith:
                return new StringFilter(text, options.CaseSensitive, workbook.cirt.GlobalizationSettings);
            default:
                return new CultureAwareText(text, options.CaseSensitive, workbook.cirt.GlobalizationSettings);
        }
    }

    [FieldFlag]
    private readonly Cells cells;

    /// <summary>
    /// Record of the cell being tested: either valueBuffer or the record a read returned.
    /// </summary>
    [FieldFlag]
    private CellRecord4 currentValue;

    [FieldFlag]
    private readonly RowCollection rows;

    /// <summary>
    /// Scratch record reused for every cell; its bwac caches the current cell's style index.
    /// </summary>
    private readonly CellRecord4 valueBuffer;

    [FieldFlag]
    private readonly FindOptions options;

    private readonly IComparableName textMatcher;

    private readonly CellFinder.IValueMatcher valueMatcher;

    private readonly bool matchStyle;

    /// <summary>
    /// Maps a style index to its boxed match result; null when style is not searched.
    /// </summary>
    private readonly Hashtable styleMatchCache;

    [FieldFlag]
    private readonly StyleTable styleTable;

    /// <summary>
    /// Node whose row index is held in cachedRowIndex.
    /// </summary>
    [FieldFlag]
    private TreeNode cachedRow;

    private int cachedRowIndex;

    /// <summary>
    /// Null until the first formula comparison.
    /// </summary>
    private FormatOptions formatOptions;

    /// <summary>
    /// Typed comparison against the current cell; each implementation keeps the owning finder and a
    /// target captured at construction.
    /// </summary>
    private interface IValueMatcher {
        bool IsMatch(TreeNode node);
    }

    private sealed partial class DoubleValueMatcher : IValueMatcher {
        public DoubleValueMatcher(CellFinder owner, double value) {
            this.owner = owner;
            this.value = value;
        }

        private readonly CellFinder owner;

        private readonly double value;
    }

    private sealed partial class DateValueMatcher : IValueMatcher {
        /// <summary>
        /// Also keeps the Date1904 setting that was used to make the target serial number.
        /// </summary>
        public DateValueMatcher(CellFinder owner, double value, bool date1904) {
            this.owner = owner;
            this.value = value;
            this.date1904 = date1904;
        }

        private readonly CellFinder owner;

        private readonly double value;

        private readonly bool date1904;
    }

    private sealed partial class ByteValueMatcher : IValueMatcher {
        public ByteValueMatcher(CellFinder owner, byte value) {
            this.owner = owner;
            this.value = value;
        }

        private readonly CellFinder owner;

        private readonly byte value;
    }

    private sealed partial class BoolValueMatcher : IValueMatcher {
        public BoolValueMatcher(CellFinder owner, bool value) {
            this.owner = owner;
            this.value = value;
        }

        private readonly CellFinder owner;

        private readonly bool value;
    }

    private sealed partial class StringValueMatcher : IValueMatcher {
        /// <summary>
        /// Holds no target value of its own, only the owner reference.
        /// </summary>
        public StringValueMatcher(CellFinder owner) {
            this.owner = owner;
        }

        private readonly CellFinder owner;
    }
}
