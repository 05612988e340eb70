/*
 * Holds a cubic Bezier curve as a start point, two control points and an end point, and
 * approximates it with quadratic pieces. The three-point constructor turns a quadratic Bezier
 * (start, one control, end) into the equal cubic by placing each cubic control two thirds of the
 * way toward the shared control. Flatten splits the curve in half at t = 0.5 with de Casteljau's
 * construction, and then splits each half again, giving four cubic pieces in order from start to
 * end. Each piece becomes a PointTriple of its start, the midpoint of its two controls, and its
 * end. The struct is passed by value, so splitting never changes the instance it was called on.
 */
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// 3次ベジエ曲線
/// </summary>
struct CubicCurve
{
    /// <summary>
    /// 始点
    /// </summary>
    PointF start;
    /// <summary>
    /// 始点から疑似交点への通過
    /// </summary>
    PointF control1;
    /// <summary>
    /// 終点から疑似交点への通過
    /// </summary>
    PointF control2;
    /// <summary>
    /// 終点
    /// </summary>
    PointF end;

    /// <summary>
    /// 3つの点から3次ベジエ曲線を生成する
    /// ただし、fil_pointCは始点fil_pointAから方向ベクトルがfil_pointBとなるような直線上に存在すること
    /// </summary>
    /// <param name="fil_pointA">始点</param>
    /// <param name="fil_pointB">始点、終点から3次ベジエ曲線の疑似交点を終点の座標が出るような直線上の点</param>
    /// <param name="fil_pointC">終点</param>
    public CubicCurve(PointF fil_pointA, PointF fil_pointB, PointF fil_pointC)
    {
        this.start = fil_pointA;
        // With A = (0,0), B = (3,3) and C = (6,0) this gives control1 = (2,2) and control2 =
        // (4,2), and the cubic then traces exactly the quadratic curve A, B, C.
        this.control1 = new PointF(s_getBzSubPoint(fil_pointA.X, fil_pointB.X)
                            ,s_getBzSubPoint(fil_pointA.Y, fil_pointB.Y));
        this.control2 = new PointF(s_getBzSubPoint(fil_pointC.X, fil_pointB.X)
                            , s_getBzSubPoint(fil_pointC.Y, fil_pointB.Y));
        this.end = fil_pointC;

    }

    /// <summary>
    /// 3次のベジエ曲線制御点の1:3からの距離を出す。
    /// 始点からベクトル(x, y)で終点座標になるような直線上に制御点が存在する場合のみ有効
    /// </summary>
    /// <param name="fil_point1x">始点のx座標</param>
    /// <param name="fil_vecPoint2x">終点へのベクトルのx座標</param>
    /// <returns></returns>
    static float s_getBzSubPoint(float fil_point1x, float fil_vecPoint2x)
    {
        // The second argument is weighted twice: for 0 and 3 the result is (0 + 6) / 3 = 2, two
        // thirds of the way from the first value to the second.
        return (fil_point1x + 2.0f * fil_vecPoint2x) / 3.0f;
    }

    /// <summary>
    /// 始点を取得
    /// </summary>
    /// <returns></returns>
    public PointF GetStart()
    {
        return this.start; 
    }

    /// <summary>
    /// 始点を設定
    /// </summary>
    /// <param name="fil_value"></param>
    public void SetStart(PointF fil_value)
    {
        this.start = fil_value;
    }
    /// <summary>
    /// 始点から中心に向かう制御点を取得
    /// </summary>
    /// <returns></returns>
    public PointF GetControl1()
    {
        return this.control1;
    }
    /// <summary>
    /// 始点から中心に向かう制御点を設定
    /// </summary>
    /// <param name="fil_value"></param>
    public void SetControl1(PointF fil_value)
    {
        this.control1 = fil_value;
    }

    /// <summary>
    /// 終点から中心に向かう制御点を取得
    /// </summary>
    /// <returns></returns>
    public PointF GetControl2()
    {
        return this.control2;
    }
    /// <summary>
    /// 終点から中心に向かう制御点を設定
    /// </summary>
    /// <param name="fil_value"></param>
    public void SetControl2(PointF fil_value)
    {
        this.control2 = fil_value;
    }
    /// <summary>
    /// 終点を取得
    /// </summary>
    /// <returns></returns>
    public PointF GetEnd()
    {
        return this.end;
    }
    /// <summary>
    /// 終点を設定
    /// </summary>
    /// <param name="fil_value"></param>
    public void SetEnd(PointF fil_value)
    {
        this.end = fil_value;
    }

    /// <summary>
    /// この3次ベジエ曲線を最大で4分割に分割し、Point構造体配列を生成する
    /// </summary>
    /// <returns>この3次ベジエ曲線を最大で4分割したものの構成点情報、both pointsがある</returns>
    public PointTriple[] Flatten()
    {
        // A copy of this struct is passed, so the fields of this instance are left as they are.
        return s_splitBz(this);
    }

    /// <summary>
    /// この3次ベジエ曲線を最大で4分割に分割し、Point構造体配列を生成する
    /// 離散化の距離は、構成点を2次のベジエでサンプリングしているものとなる。最大4分割であることからくる最大誤差は、構成点間距離の4分の1となる。
    /// </summary>
    /// <param name="fil_source">分割したいBzCurveクラスインスタンス</param>
    /// <returns>分割したものの構成点情報、both pointsがある</returns>
    static PointTriple[] s_splitBz(CubicCurve fil_source)
    {
        List<CubicCurve> r_retLst = new  List<CubicCurve>();

        // Level 4 is above 2, so the first call splits once and recurses with level 2 on each
        // half. Level 2 is not above 2, so each half is split once more and its two pieces are
        // stored, giving four curves in start-to-end order.
        s_splitBzRec(fil_source, 2 * 2, r_retLst);

        PointTriple[] r_retAry = new  PointTriple[r_retLst.Count];

        for (int i = 0; i < r_retLst.Count; i++)
        {
            r_retAry[i] = s_conv(r_retLst[i]);
        }

        return r_retAry;
    }

    /// <summary>
    /// BzCurveからBothPointsへ変換する
    /// </summary>
    /// <param name="fil_value">変換するBzCurve</param>
    /// <returns>変換したBothPoints</returns>
    static PointTriple s_conv(CubicCurve fil_value)
    {
        PointTriple r_ret = default(PointTriple);
        r_ret.SetFirst(fil_value.GetStart());

        // The middle point is the average of the two cubic controls; for controls (0,2) and (1,3)
        // it is (0.5,2.5). First and third keep the piece's own end points, so neighbouring
        // triples share an end point.
        r_ret.SetSecond(s_center(new PointF(fil_value.GetControl1().X, fil_value.GetControl1().Y)
                                , new PointF(fil_value.GetControl2().X, fil_value.GetControl2().Y)));

        r_ret.SetThird(new PointF(fil_value.GetEnd().X, fil_value.GetEnd().Y));
        return r_ret;
    }
    /// <summary>
    /// 3次のBzCurveを2分割にわけたものを再帰的に生成する。
    /// </summary>
    /// <param name="fil_source">分割元となる3次BzCurve</param>
    /// <param name="fil_level"> 2次のBzCurveによる離散化のサンプリング数</param>
    /// <param name="fil_lst">分割したBzCurveを貯めるリスト</param>
    static void s_splitBzRec(CubicCurve fil_source, int fil_level, List<CubicCurve> fil_lst)
    {
        CubicCurve[] r_ret = s_getChildren(fil_source);
        int r_levelc = 0;

        // Each level halves the count. A level of 8 would pass 4 and then 2 down the recursion and
        // store eight pieces, while any level of 2 or less stores just the two halves of
        // fil_source.
        if (fil_level > (2))
        {
            r_levelc = fil_level / 2;
            foreach (CubicCurve c in r_ret)
            {
                s_splitBzRec(c, r_levelc, fil_lst);
            }
        }
        else
        {
            foreach (CubicCurve c in r_ret)
            {
                fil_lst.Add(c);
            }
        }
    }

    /// <summary>
    /// 3次のBzCurveを2分割した2つを生成する。
    /// </summary>
    /// <param name="fil_source">分割元となるBzCurve</param>
    /// <returns>分割した2つのBzCurve</returns>
    static CubicCurve[] s_getChildren(CubicCurve fil_source)
    {
        // The curve is split at t = 0.5 by de Casteljau's construction, which takes repeated
        // midpoints of the control polygon. For start (0,0), controls (0,4) and (4,4), and end
        // (4,0): the center is (2,4), the left controls are (0,2) and (1,3), the right controls
        // are (3,3) and (4,2), and the shared point is (2,3), which lies on the curve.
        CubicCurve[] r_ret = new CubicCurve[2];

        //3次のベジエ曲線の中心座標の左右でわけるために中心点を取得
        PointF r_center = s_center(fil_source.GetControl1(), fil_source.GetControl2());

        //左右の片方の中心点
        PointF r_left_s = s_center(fil_source.GetStart(), fil_source.GetControl1());
        PointF r_left_e = s_center(r_left_s, r_center);
        //左右の反対の中心点
        PointF r_right_e = s_center(fil_source.GetControl2(), fil_source.GetEnd());
        PointF r_right_s = s_center(r_center, r_right_e);

        //左右の中心点を結ぶ線分の中点が分割点
        PointF r_crossPoint = s_center(r_left_e, r_right_s);

        r_ret[0] = new CubicCurve();
        // r_ret is an array, so SetStart and the other setters change the stored struct in place;
        // on a copy taken out of the array the changes would be lost.
        r_ret[0].SetStart(fil_source.GetStart());
        r_ret[0].SetControl1(r_left_s);
        r_ret[0].SetControl2(r_left_e);
        r_ret[0].SetEnd(r_crossPoint);

        r_ret[1] = new CubicCurve();
        r_ret[1].SetStart(r_crossPoint);
        r_ret[1].SetControl1(r_right_s);
        r_ret[1].SetControl2(r_right_e);
        r_ret[1].SetEnd(fil_source.GetEnd());

        return r_ret;
    }

    /// <summary>
    /// 2つの点から中心を取得する
    /// </summary>
    /// <param name="fil_point0">点</param>
    /// <param name="fil_point1">点</param>
    /// <returns>2つの座標の中心</returns>
    static PointF s_center(PointF fil_point0, PointF fil_point1)
    {
        return new PointF((fil_point0.X + fil_point1.X) / 2, (fil_point0.Y + fil_point1.Y) / 2);
    }

}
