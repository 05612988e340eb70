using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo {
    /// <summary>
    /// Класс выборщика операторов со страницы с помощью паттерна visitor
    /// </summary>
    public sealed class OperatorSelector : IOperatorSelector {
        /// <summary>
        /// Выбранные элементы
        /// </summary>
        internal List<Operator> selectedOperators;

        /// <summary>
        /// Искомый оператор
        /// </summary>
        private Operator targetOperator;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public OperatorSelector() {
            // With no sample the target stays null. Every is test is then false and the BT/ET
            // visits guard against null, so those visits add nothing. Only the text-show visits
            // depend on what Operator.IsTextShowOperator returns for null.
            selectedOperators = new List<Operator>();
        }

        /// <summary>
        /// Конструктор с искомым оператором
        /// </summary>
        /// <param name="op">Optional parameter</param>
        public OperatorSelector(Operator op) {
            selectedOperators = new List<Operator>();
            // The sample's type decides the match, and apart from a Do name its argument values
            // are never read. For example, a w sample selects every line-width operator whatever
            // width it carries. A null op behaves like the parameterless constructor.
            targetOperator = op;
        }

        /// <summary>
        ///  Найденные операторы
        /// </summary>
        public IList<Operator> Selected {
            get {
                // This returns the live list, not a copy. Visits keep appending to it and nothing
                // here ever clears it. Reusing one selector over more content therefore
                // accumulates results, and an operator visited twice appears twice.
                return selectedOperators;
            }
        }

        /// <summary>
        /// Добавляем оператор j
        /// </summary>
        /// <param name="j">Item</param>
        public void Visit(SetLineJoin j) {
            // The is test also accepts subclasses, so a sample derived from SetLineJoin still
            // selects plain SetLineJoin operators. The same holds for every is test below.
            if (targetOperator is SetLineJoin) {
                // Results stay in visit order, since Add appends to the end of the list.
                Selected.Add(j);
            }
        }

        /// <summary>
        /// Добавляем оператор EX
        /// </summary>
        /// <param name="EX">EX</param>
        public void Visit(EX EX) {
            if (targetOperator is EX) {
                Selected.Add(EX);
            }
        }

        /// <summary>
        /// Добавляем оператор ET
        /// </summary>
        /// <param name="ET">Item</param>
        public void Visit(ET ET) {
            // ET follows the same exact-type rule as BT: it is taken for a sample that is exactly
            // BlockTextOperator or ET, never a subclass, and the null test guards the GetType
            // call.
            if (targetOperator != null && (targetOperator.GetType () == typeof(BlockTextOperator) || targetOperator.GetType () == typeof(ET))) {
                Selected.Add(ET);
            }
        }

        /// <summary>
        /// Добавляем оператор EMC
        /// </summary>
        /// <param name="EMC">EMC</param>
        public void Visit(EMC EMC) {
            if (targetOperator is EMC) {
                Selected.Add(EMC);
            }
        }

        /// <summary>
        /// Добавляем оператор EI
        /// </summary>
        /// <param name="EI">EI</param>
        public void Visit(EI EI) {
            if (targetOperator is EI) {
                Selected.Add(EI);
            }
        }

        /// <summary>
        /// Добавляем оператор DP
        /// </summary>
        /// <param name="DP">DP</param>
        public void Visit(DP DP) {
            if (targetOperator is DP) {
                Selected.Add(DP);
            }
        }

        /// <summary>
        /// Добавляем оператор Do
        /// </summary>
        /// <param name="Do">Do</param>
        public void Visit(Do Do) {
            // A Do sample whose Name is null takes every external-object call. Once a Name is set,
            // only calls with an equal Name are kept; for example, a sample named Im1 keeps Do Im1
            // and skips Do Im2. The casts cannot fail, because && reaches them only after the is
            // test has succeeded.
            if ((targetOperator is Do) && (((Do) targetOperator).Name == null || ((Do) targetOperator).Name == Do.Name)) {
                Selected.Add(Do);
            }
        }

        /// <summary>
        /// Добавляем оператор d1
        /// </summary>
        /// <param name="d1">Item</param>
        public void Visit(SetCharWidthBoundingBox d1) {
            if (targetOperator is SetCharWidthBoundingBox) {
                Selected.Add(d1);
            }
        }

        /// <summary>
        /// Добавляем оператор d0
        /// </summary>
        /// <param name="d0">Item</param>
        public void Visit(SetCharWidth d0) {
            if (targetOperator is SetCharWidth) {
                Selected.Add(d0);
            }
        }

        /// <summary>
        /// Добавляем оператор d
        /// </summary>
        /// <param name="d">Item</param>
        public void Visit(SetDash d) {
            if (targetOperator is SetDash) {
                Selected.Add(d);
            }
        }

        /// <summary>
        /// Добавляем оператор CS
        /// </summary>
        /// <param name="CS">Item</param>
        public void Visit(SetColorSpaceStroke CS) {
            if (targetOperator is SetColorSpaceStroke) {
                Selected.Add(CS);
            }
        }

        /// <summary>
        /// Добавляем оператор cs
        /// </summary>
        /// <param name="cs">Item</param>
        public void Visit(SetColorSpace cs) {
            if (targetOperator is SetColorSpace) {
                Selected.Add(cs);
            }
        }

        /// <summary>
        /// Добавляем оператор cm
        /// </summary>
        /// <param name="cm">Item</param>
        public void Visit(ConcatenateMatrix cm) {
            if (targetOperator is ConcatenateMatrix) {
                Selected.Add(cm);
            }
        }

        /// <summary>
        /// Добавляем оператор c
        /// </summary>
        /// <param name="c">Item</param>
        public void Visit(CurveTo c) {
            if (targetOperator is CurveTo) {
                Selected.Add(c);
            }
        }

        /// <summary>
        /// Добавляем оператор BX
        /// </summary>
        /// <param name="BX">BX</param>
        public void Visit(BX BX) {
            if (targetOperator is BX) {
                Selected.Add(BX);
            }
        }

        /// <summary>
        /// Добавляем оператор BT
        /// </summary>
        /// <param name="BT">Item</param>
        public void Visit(BT BT) {
            // A BT operator matches only when the sample's runtime type is exactly
            // BlockTextOperator or BT. Unlike the is tests elsewhere, the GetType comparison
            // rejects subclasses of either type. The null test has to come first, because GetType
            // on a null sample (as left by the parameterless constructor) throws
            // NullReferenceException.
            if (targetOperator != null && (targetOperator.GetType () == typeof(BlockTextOperator) || targetOperator.GetType () == typeof(BT))) {
                Selected.Add(BT);
            }
        }

        /// <summary>
        /// Добавляем оператор BMC
        /// </summary>
        /// <param name="BMC">BMC</param>
        public void Visit(BMC BMC) {
            if (targetOperator is BMC) {
                Selected.Add(BMC);
            }
        }

        /// <summary>
        /// Добавляем оператор BI
        /// </summary>
        /// <param name="BI">BI</param>
        public void Visit(BI BI) {
            if (targetOperator is BI) {
                Selected.Add(BI);
            }
        }

        /// <summary>
        /// Добавляем оператор BDC
        /// </summary>
        /// <param name="BDC">BDC</param>
        public void Visit(BDC BDC) {
            if (targetOperator is BDC) {
                Selected.Add(BDC);
            }
        }

        /// <summary>
        /// Добавляем оператор B
        /// </summary>
        /// <param name="B">Item</param>
        public void Visit(FillStroke B) {
            if (targetOperator is FillStroke) {
                Selected.Add(B);
            }
        }

        /// <summary>
        /// Добавляем оператор b
        /// </summary>
        /// <param name="b">Item</param>
        public void Visit(ClosePathFillStroke b) {
            if (targetOperator is ClosePathFillStroke) {
                Selected.Add(b);
            }
        }

        /// <summary>
        /// Добавляем оператор B*
        /// </summary>
        /// <param name="B_">Item</param>
        public void Visit(EOFillStroke B_) {
            if (targetOperator is EOFillStroke) {
                Selected.Add(B_);
            }
        }

        /// <summary>
        /// Добавляем оператор b*
        /// </summary>
        /// <param name="b_">Item</param>
        public void Visit(ClosePathEOFillStroke b_) {
            if (targetOperator is ClosePathEOFillStroke) {
                Selected.Add(b_);
            }
        }

        /// <summary>
        /// Добавляем оператор '
        /// </summary>
        /// <param name="a">Item</param>
        public void Visit(MoveToNextLineShowText a) {
            // Besides an exact ' sample, any sample that Operator.IsTextShowOperator accepts also
            // selects this operator. Because ", Tj and TJ use the same test, one text-showing
            // sample gathers all four kinds together.
            if (targetOperator is MoveToNextLineShowText || Operator.IsTextShowOperator(targetOperator)) {
                Selected.Add(a);
            }
        }

        /// <summary>
        /// Добавляем оператор "
        /// </summary>
        /// <param name="__">Item</param>
        public void Visit(SetSpacingMoveToNextLineShowText __) {
            // This follows the same text-show group rule as the ' operator.
            if (targetOperator is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(targetOperator)) {
                Selected.Add(__);
            }
        }

        /// <summary>
        /// Добавляем оператор f*
        /// </summary>
        /// <param name="f_">Item</param>
        public void Visit(EOFill f_) {
            if (targetOperator is EOFill) {
                Selected.Add(f_);
            }
        }

        /// <summary>
        /// Добавляем оператор f
        /// </summary>
        /// <param name="f">Item</param>
        public void Visit(Fill f) {
            if (targetOperator is Fill) {
                Selected.Add(f);
            }
        }

        /// <summary>
        /// Добавляем оператор F
        /// </summary>
        /// <param name="F">Item</param>
        public void Visit(ObsoleteFill F) {
            if (targetOperator is ObsoleteFill) {
                Selected.Add(F);
            }
        }

        /// <summary>
        /// Добавляем оператор g
        /// </summary>
        /// <param name="g">Item</param>
        public void Visit(SetGray g) {
            if (targetOperator is SetGray) {
                Selected.Add(g);
            }
        }

        /// <summary>
        /// Добавляем оператор G
        /// </summary>
        /// <param name="G">Item</param>
        public void Visit(SetGrayStroke G) {
            if (targetOperator is SetGrayStroke) {
                Selected.Add(G);
            }
        }

        /// <summary>
        /// Добавляем оператор gs
        /// </summary>
        /// <param name="gs">Item</param>
        public void Visit(GS gs) {
            if (targetOperator is GS) {
                Selected.Add(gs);
            }
        }

        /// <summary>
        /// Добавляем оператор h
        /// </summary>
        /// <param name="h">Item</param>
        public void Visit(ClosePath h) {
            if (targetOperator is ClosePath) {
                Selected.Add(h);
            }
        }

        /// <summary>
        /// Добавляем оператор i
        /// </summary>
        /// <param name="i">Item</param>
        public void Visit(SetFlat i) {
            if (targetOperator is SetFlat) {
                Selected.Add(i);
            }
        }

        /// <summary>
        /// Добавляем оператор ID
        /// </summary>
        /// <param name="ID">ID</param>
        public void Visit(ID ID) {
            if (targetOperator is ID) {
                Selected.Add(ID);
            }
        }

        /// <summary>
        /// Добавляем оператор J
        /// </summary>
        /// <param name="J">Item</param>
        public void Visit(SetLineCap J) {
            if (targetOperator is SetLineCap) {
                Selected.Add(J);
            }
        }

        /// <summary>
        /// Добавляем оператор k
        /// </summary>
        /// <param name="k">Item</param>
        public void Visit(SetCMYKColor k) {
            if (targetOperator is SetCMYKColor) {
                Selected.Add(k);
            }
        }

        /// <summary>
        /// Добавляем оператор K
        /// </summary>
        /// <param name="K">Item</param>
        public void Visit(SetCMYKColorStroke K) {
            if (targetOperator is SetCMYKColorStroke) {
                Selected.Add(K);
            }
        }

        /// <summary>
        /// Добавляем оператор l
        /// </summary>
        /// <param name="l">Item</param>
        public void Visit(LineTo l) {
            if (targetOperator is LineTo) {
                Selected.Add(l);
            }
        }

        /// <summary>
        /// Добавляем оператор m
        /// </summary>
        /// <param name="m">Item</param>
        public void Visit(MoveTo m) {
            if (targetOperator is MoveTo) {
                Selected.Add(m);
            }
        }

        /// <summary>
        /// Добавляем оператор M
        /// </summary>
        /// <param name="M">Item</param>
        public void Visit(SetMiterLimit M) {
            if (targetOperator is SetMiterLimit) {
                Selected.Add(M);
            }
        }

        /// <summary>
        /// Добавляем оператор MP
        /// </summary>
        /// <param name="MP">MP</param>
        public void Visit(MP MP) {
            if (targetOperator is MP) {
                Selected.Add(MP);
            }
        }

        /// <summary>
        /// Добавляем оператор n
        /// </summary>
        /// <param name="n">Item</param>
        public void Visit(EndPath n) {
            if (targetOperator is EndPath) {
                Selected.Add(n);
            }
        }

        /// <summary>
        /// Добавляем оператор q
        /// </summary>
        /// <param name="q">Item</param>
        public void Visit(GSave q) {
            if (targetOperator is GSave) {
                Selected.Add(q);
            }
        }

        /// <summary>
        /// Добавляем оператор Q
        /// </summary>
        /// <param name="Q">Item</param>
        public void Visit(GRestore Q) {
            if (targetOperator is GRestore) {
                Selected.Add(Q);
            }
        }

        /// <summary>
        /// Добавляем оператор re
        /// </summary>
        /// <param name="re">Item</param>
        public void Visit(Re re) {
            if (targetOperator is Re) {
                Selected.Add(re);
            }
        }

        /// <summary>
        /// Добавляем оператор rg
        /// </summary>
        /// <param name="rg">Item</param>
        public void Visit(SetRGBColor rg) {
            if (targetOperator is SetRGBColor) {
                Selected.Add(rg);
            }
        }

        /// <summary>
        /// Добавляем оператор RG
        /// </summary>
        /// <param name="RG">Item</param>
        public void Visit(SetRGBColorStroke RG) {
            if (targetOperator is SetRGBColorStroke) {
                Selected.Add(RG);
            }
        }

        /// <summary>
        /// Добавляем оператор ri
        /// </summary>
        /// <param name="ri">Item</param>
        public void Visit(SetColorRenderingIntent ri) {
            if (targetOperator is SetColorRenderingIntent) {
                Selected.Add(ri);
            }
        }

        /// <summary>
        /// Добавляем оператор s
        /// </summary>
        /// <param name="s">Item</param>
        public void Visit(ClosePathStroke s) {
            if (targetOperator is ClosePathStroke) {
                Selected.Add(s);
            }
        }

        /// <summary>
        /// Добавляем оператор S
        /// </summary>
        /// <param name="S">Item</param>
        public void Visit(DraneZo.Operators.Stroke S) {
            if (targetOperator is DraneZo.Operators.Stroke) {
                Selected.Add(S);
            }
        }

        /// <summary>
        /// Добавляем оператор sc
        /// </summary>
        /// <param name="sc">Item</param>
        public void Visit(SetColor sc) {
            if (targetOperator is SetColor) {
                Selected.Add(sc);
            }
        }

        /// <summary>
        /// Добавляем оператор SC
        /// </summary>
        /// <param name="SC">Item</param>
        public void Visit(SetColorStroke SC) {
            if (targetOperator is SetColorStroke) {
                Selected.Add(SC);
            }
        }

        /// <summary>
        /// Добавляем оператор scn
        /// </summary>
        /// <param name="scn">Item</param>
        public void Visit(SetAdvancedColor scn) {
            if (targetOperator is SetAdvancedColor) {
                Selected.Add(scn);
            }
        }

        /// <summary>
        /// Добавляем оператор SCN
        /// </summary>
        /// <param name="SCN">Item</param>
        public void Visit(SetAdvancedColorStroke SCN) {
            if (targetOperator is SetAdvancedColorStroke) {
                Selected.Add(SCN);
            }
        }

        /// <summary>
        /// Добавляем оператор sh
        /// </summary>
        /// <param name="sh">Item</param>
        public void Visit(ShFill sh) {
            if (targetOperator is ShFill) {
                Selected.Add(sh);
            }
        }

        /// <summary>
        /// Добавляем оператор T*
        /// </summary>
        /// <param name="T_">Item</param>
        public void Visit(MoveToNextLine T_) {
            // T* is taken for any TextOperator sample, not only for a MoveToNextLine sample.
            if (targetOperator is TextOperator || targetOperator is MoveToNextLine) {
                Selected.Add(T_);
            }
        }

        /// <summary>
        /// Добавляем оператор Tc
        /// </summary>
        /// <param name="Tc">Item</param>
        public void Visit(SetCharacterSpacing Tc) {
            // Any TextStateOperator sample selects this operator and also TL, Tr, Ts, Tw and Tz,
            // since they share the same test. A single text-state sample therefore collects the
            // whole group.
            if (targetOperator is TextStateOperator || targetOperator is SetCharacterSpacing) {
                Selected.Add(Tc);
            }
        }

        /// <summary>
        /// Добавляем оператор Td
        /// </summary>
        /// <param name="Td">Item</param>
        public void Visit(MoveTextPosition Td) {
            // Any TextPlaceOperator sample selects Td, and also TD and Tm, which use the same
            // test.
            if (targetOperator is TextPlaceOperator || targetOperator is MoveTextPosition) {
                Selected.Add(Td);
            }
        }

        /// <summary>
        /// Добавляем оператор TD
        /// </summary>
        /// <param name="TD">Item</param>
        public void Visit(MoveTextPositionSetLeading TD) {
            // This is part of the text-placement group; see Td.
            if (targetOperator is TextPlaceOperator || targetOperator is MoveTextPositionSetLeading) {
                Selected.Add(TD);
            }
        }

        /// <summary>
        /// Добавляем оператор Tf
        /// </summary>
        /// <param name="Tf">Item</param>
        public void Visit(SelectFont Tf) {
            if (targetOperator is TextStateOperator || targetOperator is SelectFont)
                Selected.Add(Tf);
        }

        /// <summary>
        /// Добавляем оператор Tj
        /// </summary>
        /// <param name="Tj">Item</param>
        public void Visit(ShowText Tj) {
            // This follows the same text-show group rule as the ' operator; a ShowText sample also
            // matches directly.
            if (targetOperator is ShowText || Operator.IsTextShowOperator(targetOperator)) {
                Selected.Add(Tj);
            }
        }

        /// <summary>
        /// Добавляем оператор TJ
        /// </summary>
        /// <param name="TJ">Item</param>
        public void Visit(SetGlyphsPositionShowText TJ) {
            // This follows the same text-show group rule as the ' operator; a
            // SetGlyphsPositionShowText sample also matches directly.
            if (targetOperator is SetGlyphsPositionShowText || Operator.IsTextShowOperator(targetOperator)) {
                Selected.Add(TJ);
            }
        }

        /// <summary>
        /// Добавляем оператор TL
        /// </summary>
        /// <param name="TL">Item</param>
        public void Visit(SetTextLeading TL) {
            // This is part of the text-state group; see Tc.
            if (targetOperator is TextStateOperator || targetOperator is SetTextLeading) {
                Selected.Add(TL);
            }
        }

        /// <summary>
        /// Добавляем оператор Tm
        /// </summary>
        /// <param name="Tm">Item</param>
        public void Visit(SetTextMatrix Tm) {
            // This is part of the text-placement group; see Td.
            if (targetOperator is TextPlaceOperator || targetOperator is SetTextMatrix) {
                Selected.Add(Tm);
            }
        }

        /// <summary>
        /// Добавляем оператор Tr
        /// </summary>
        /// <param name="Tr">Item</param>
        public void Visit(SetTextRenderingMode Tr) {
            // This is part of the text-state group; see Tc.
            if (targetOperator is TextStateOperator || targetOperator is SetTextRenderingMode) {
                Selected.Add(Tr);
            }
        }

        /// <summary>
        /// Добавляем оператор Ts
        /// </summary>
        /// <param name="Ts">Item</param>
        public void Visit(SetTextRise Ts) {
            // This is part of the text-state group; see Tc.
            if (targetOperator is TextStateOperator || targetOperator is SetTextRise) {
                Selected.Add(Ts);
            }
        }

        /// <summary>
        /// Добавляем оператор Tw
        /// </summary>
        /// <param name="Tw">Item</param>
        public void Visit(SetWordSpacing Tw) {
            // This is part of the text-state group; see Tc.
            if (targetOperator is TextStateOperator || targetOperator is SetWordSpacing) {
                Selected.Add(Tw);
            }
        }

        /// <summary>
        /// Добавляем оператор Tz
        /// </summary>
        /// <param name="Tz">Item</param>
        public void Visit(SetHorizontalTextScaling Tz) {
            // This is part of the text-state group; see Tc.
            if (targetOperator is TextStateOperator || targetOperator is SetHorizontalTextScaling) {
                Selected.Add(Tz);
            }
        }

        /// <summary>
        /// Добавляем оператор v
        /// </summary>
        /// <param name="v">Item</param>
        public void Visit(CurveTo1 v) {
            if (targetOperator is CurveTo1) {
                Selected.Add(v);
            }
        }

        /// <summary>
        /// Добавляем оператор W*
        /// </summary>
        /// <param name="W_">Item</param>
        public void Visit(EOClip W_) {
            if (targetOperator is EOClip) {
                Selected.Add(W_);
            }
        }

        /// <summary>
        /// Добавляем оператор w
        /// </summary>
        /// <param name="w">Item</param>
        public void Visit(SetLineWidth w) {
            if (targetOperator is SetLineWidth) {
                Selected.Add(w);
            }
        }

        /// <summary>
        /// Добавляем оператор W
        /// </summary>
        /// <param name="W">Item</param>
        public void Visit(Clip W) {
            if (targetOperator is Clip) {
                Selected.Add(W);
            }
        }

        /// <summary>
        /// Добавляем оператор y
        /// </summary>
        /// <param name="y">Item</param>
        public void Visit(CurveTo2 y) {
            if (targetOperator is CurveTo2) {
                Selected.Add(y);
            }
        }

        /// <summary>
        /// Добавляем оператор TextOperator
        /// </summary>
        /// <param name="textOperator">TextOperator</param>
        public void Visit(Operators.TextOperator textOperator) {
            // This overload handles an operator visited as a TextOperator. It is kept only when
            // the sample is a TextOperator or one of its subclasses.
            if (targetOperator is Operators.TextOperator) {
                Selected.Add(textOperator);
            }
        }
    }
}
