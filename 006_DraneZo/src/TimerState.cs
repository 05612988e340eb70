/*
 * Plain mutable holder for twenty-four long tick values, a depth counter and a list of SegmentInfo
 * handlers, with no logic beyond storing values. Every tick starts at -1 and changes only through
 * its setter, so -1 tells a caller the value was never set unless a setter stored -1 itself. Depth
 * moves only by the amounts passed to AddDepth, and the handler list is handed out to callers
 * rather than copied.
 */
using System.Collections.Generic;

internal sealed class TimerState {
    /// <summary>
    /// Each tick field keeps -1 until its setter runs; no setter checks the value, so negative or
    /// out-of-order ticks are stored as given.
    /// </summary>
    private long tickA = -1;
    private long tickB = -1;
    private long tickC = -1;
    private long tickD = -1;
    private long tickE = -1;
    private long tickF = -1;
    private long tickG = -1;
    private long tickH = -1;
    private long tickI = -1;
    private long tickJ = -1;
    private long tickK = -1;
    private long tickL = -1;
    private long tickM = -1;
    private long tickN = -1;
    private long tickO = -1;
    private long tickP = -1;
    private long tickQ = -1;
    private long tickR = -1;
    private long tickS = -1;
    private long tickT = -1;
    private long tickU = -1;
    private long tickV = -1;
    private long tickW = -1;
    private long tickX = -1;
    /// <summary>
    /// AddDepth adds any amount, including negative ones, so depth can fall below zero; for example
    /// depth 1 after AddDepth(-2) is -1.
    /// </summary>
    private int depth = 0;
    /// <summary>
    /// Initial capacity 3 is only a sizing hint; the list grows as handlers are added.
    /// </summary>
    private List<SegmentInfo> handlers = new List<SegmentInfo>(3);

    public TimerState() {
    }

    /// <summary>
    /// Getters return the stored value directly, -1 if it was never set.
    /// </summary>
    public long GetTickH() {
        long a = tickH;
        return a;
    }

    /// <summary>
    /// Setters overwrite the stored tick without comparing to the old value; passing -1 returns the
    /// field to its initial state.
    /// </summary>
    public void SetTickH(long a) {
        tickH = a;
    }

    public long GetTickI() {
        long a = tickI;
        return a;
    }

    public void SetTickI(long a) {
        tickI = a;
    }

    public long GetTickJ() {
        long a = tickJ;
        return a;
    }

    public void SetTickJ(long a) {
        tickJ = a;
    }

    public long GetTickK() {
        long a = tickK;
        return a;
    }

    public void SetTickK(long a) {
        tickK = a;
    }

    public long GetTickL() {
        long a = tickL;
        return a;
    }

    public void SetTickL(long a) {
        tickL = a;
    }

    public long GetTickM() {
        long a = tickM;
        return a;
    }

    public void SetTickM(long a) {
        tickM = a;
    }

    public long GetTickN() {
        long a = tickN;
        return a;
    }

    public void SetTickN(long a) {
        tickN = a;
    }

    public long GetTickQ() {
        long a = tickQ;
        return a;
    }

    public void SetTickQ(long a) {
        tickQ = a;
    }

    public long GetTickU() {
        long a = tickU;
        return a;
    }

    public void SetTickU(long a) {
        tickU = a;
    }

    public long GetTickV() {
        long a = tickV;
        return a;
    }

    public void SetTickV(long a) {
        tickV = a;
    }

    public long GetTickR() {
        long a = tickR;
        return a;
    }

    public void SetTickR(long a) {
        tickR = a;
    }

    public long GetTickS() {
        long a = tickS;
        return a;
    }

    public void SetTickS(long a) {
        tickS = a;
    }

    public long GetTickT() {
        long a = tickT;
        return a;
    }

    public void SetTickT(long a) {
        tickT = a;
    }

    public int GetDepth() {
        int a = depth;
        return a;
    }

    public void AddDepth(int a) {
        depth += a;
    }

    public long GetTickW() {
        long a = tickW;
        return a;
    }

    public void SetTickW(long a) {
        tickW = a;
    }

    public long GetTickX() {
        long a = tickX;
        return a;
    }

    public void SetTickX(long a) {
        tickX = a;
    }

    public long GetTickO() {
        long a = tickO;
        return a;
    }

    public void SetTickO(long a) {
        tickO = a;
    }

    public long GetTickP() {
        long a = tickP;
        return a;
    }

    public void SetTickP(long a) {
        tickP = a;
    }

    public long GetTickB() {
        long a = tickB;
        return a;
    }

    public void SetTickB(long a) {
        tickB = a;
    }

    public long GetTickC() {
        long a = tickC;
        return a;
    }

    public void SetTickC(long a) {
        tickC = a;
    }

    public long GetTickD() {
        long a = tickD;
        return a;
    }

    public void SetTickD(long a) {
        tickD = a;
    }

    public long GetTickE() {
        long a = tickE;
        return a;
    }

    public void SetTickE(long a) {
        tickE = a;
    }

    public long GetTickF() {
        long a = tickF;
        return a;
    }

    public void SetTickF(long a) {
        tickF = a;
    }

    public long GetTickG() {
        long a = tickG;
        return a;
    }

    public void SetTickG(long a) {
        tickG = a;
    }

    public long GetTickA() {
        long a = tickA;
        return a;
    }

    public void SetTickA(long a) {
        tickA = a;
    }

    /// <summary>
    /// Returns the live list, so adding to or clearing it from outside changes this object's
    /// handlers too.
    /// </summary>
    public List<SegmentInfo> GetHandlers() {
        List<SegmentInfo> a = handlers;
        return a;
    }

    public void AddHandler(SegmentInfo a) {
        // Duplicates are kept; entries are appended in call order without checks.
        handlers.Add(a);
    }
}
