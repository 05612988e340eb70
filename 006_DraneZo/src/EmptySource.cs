/*
 * Represents the start point of a subpath. It begins with default streams and cursors and has no
 * drawable path of its own. It reports itself as not a root, as usable as the last track, and as
 * closable.
 */
using System;

sealed class EmptySource : ChannelBase2
{
    /// <summary>
    /// パスデータをもとに
    /// runtimeのインスタンスを作成するための情報を持ち
    /// 全体のパスデータへの参照を保持する
    /// </summary>
    internal EmptySource(AssignNode parent, ProfileComponent pathData, int index) :
        base(parent, 0, 0)
    {
        SetLabelInfo(pathData);
    }

    /// <summary>
    ///　サブパスの開始点
    /// </summary>
    protected override void InitializeStreams()
    {

        // Both streams come from CreateDefault with the inherited converter, and both cursors come
        // from GetDefault.
        primaryStream = ValueTriple.CreateDefault(converter);
        secondaryStream = ValueTriple.CreateDefault(converter);
        primaryCursor = FoTagDescriptor.GetDefault();
        secondaryCursor = FoTagDescriptor.GetDefault();
    }

    /// <summary>
    /// 始点をあらわす、ダミーの図形パスを持つPath
    /// これはベジェ曲線の始点を表すためだけのもの
    /// </summary>
    public override GridLayout2 PdfPath()
    {
        // Any caller that asks this start point for its path always gets NotSupportedException.
        throw new NotSupportedException();
    }

    /// <summary>
    /// 始点なので自身を終端とする図形パスがない
    /// </summary>
    public override bool IsRoot()
    {
        return false;
    }

    /// <summary>
    /// 始点なので次に描かれる図形パスの起点として
    /// 利用可能
    /// </summary>
    public override bool IsLastTrack()
    {
        return true;
    }

    /// <summary>
    /// Close可能
    /// </summary>
    public override bool CanClose()
    {
        return true;
    }
}
