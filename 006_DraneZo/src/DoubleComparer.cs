/*
 * Groups several unrelated helpers. DoubleComparer tests whether two doubles lie within a
 * tolerance, Point2D3 is a mutable point that can be moved, transformed and copied, and
 * NoOpVisitor3 ignores Append2. RequestHandler installs a filter built from an evaluated
 * expression on a context around a resolve call and restores the prior value afterwards.
 * AsyncOperation is an IAsyncResult base that tracks its lifecycle in one flags field and leaves
 * the work to overridable hooks. HeaderWriter derives a chain of tick values from session data and
 * writes the ones that are set.
 */
using System;

class DoubleComparer
{
    /// <summary>
    /// True when a equals b or their distance is strictly less than c; e.g. 1 and 1.5 give true
    /// with c 0.6 but false with c 0.5. A c of zero or less accepts only exact equality.
    /// </summary>
    public static bool IsWithinTolerance(double a, double b, double c){
        if(a==b || ((a<b)?(a>(b-c)):(a<(b+c)))){
            return true;
        }
        return false;
    }
}

/// <summary>
/// Accepts Append2 calls and does nothing with them.
/// </summary>
sealed class NoOpVisitor3 : ElementNode8 {
	public override void Append2(ItemLayout test)
	{
	}
}


sealed class RequestHandler : WrapperBase<WithStatementNode> {

	private ResourceResolver6 stateMachine;

	private ExpressionBase combineFilter;

	/// <summary>
	/// Builds the resolver from auzy's right side and the filter expression from its left side;
	/// Emit needs both.
	/// </summary>
	protected override void Initialize(EvaluationContext2 x) {
		stateMachine = new ResourceResolver6(auzy.GetRight());
		combineFilter = ExpressionBase.gsjs(auzy.GetLeft());
	}

	protected override GraphicsState6 Emit(EvaluationContext2 x) {
		ScriptValue2 value = this.combineFilter.__nae9f593968630850d909212d(x);
		Context6 context = x.efcm;
		// The evaluated value goes through Checks.gapw together with context.fiuc() to get the
		// item array the filter is built from.
		ArrayObject items = Checks.gapw(context.fiuc(), value);
		// Kept so the finally block can hand it back to fivu.
		DataValueBase previous = context.fiub().fhll;
		SymbolFilter filter = BinderFactory.dpks(context, items, previous, true, true);
		context.fivu(filter);
		try {
			return this.stateMachine.Resolve(x);
		} catch (WrappedException2 ex) {
			return new GraphicsState6((ResultKind2)2, ex.GetRecord(), (PropertyBagBase)auzy);
		} finally {
			// Runs on success and failure alike, so the filter installed above never outlives this
			// call.
			context.fivu(previous);
		}
	}
}

/// <summary>
/// Lifecycle: EndOperation records the request and starts the work through OnAbort, after which
/// Unlock and Reset are allowed until completion. The subclass finishes with SetCompleted or
/// SetException, GetResult reads the outcome, and Dispose is allowed only after completion. Each
/// hook throws unless overridden.
/// </summary>
internal abstract class AsyncOperation : IAsyncResult, IDisposable {
    /// <summary>
    /// Created on the first request for AsyncWaitHandle; volatile so that SetCompleted and
    /// DisposeCore see a handle published by another thread.
    /// </summary>
    private volatile System.Threading.ManualResetEvent waitHandle;
    private AsyncFlags flags;
    private readonly ContentNode3 asyncState;
    private System.Exception exception;
    
    internal AsyncOperation (ContentNode3 asyncState) {
        this.asyncState = asyncState;
        this.flags = AsyncFlags.Created;
    }
    
    public object AsyncState {
        get {
            return this.asyncState;
        }
    }
    
    public System.Threading.WaitHandle AsyncWaitHandle {
        get {
            if (this.IsDisposed()) {
                throw new ObjectDisposedException(StringDecoder2.GetString(1580243979));
            }
            // CompareExchange lets concurrent callers share one handle, and a losing thread
            // disposes its own. Completion is checked before creating and again after publishing,
            // because SetCompleted only signals a handle it can already see.
            if ((this.waitHandle == null)) {
                bool wasCompleted = this.IsCompleted;
                System.Threading.ManualResetEvent handle = new System.Threading.ManualResetEvent(false);
                if ((System.Threading.Interlocked.CompareExchange(ref this.waitHandle, handle, null) != null)) {
                    handle.Dispose();
                } else if ((wasCompleted || this.IsCompleted)) {
                    handle.Set();
                }
            }
            return this.waitHandle;
        }
    }
    
    public bool CompletedSynchronously {
        get {
            return false;
        }
    }
    
    public bool IsCompleted {
        get {
            return this.CheckCompleted();
        }
    }
    
    public bool HasException () {
        return this.CheckFaulted();
    }
    
    /// <summary>
    /// Null unless the Faulted flag is set.
    /// </summary>
    public System.Exception GetException () {
        if (this.HasException()) {
            return this.exception;
        }
        return null;
    }
    
    /// <summary>
    /// Only the low five flag bits count, so Disposed (256) is masked off; e.g. flags 275 give
    /// status 19.
    /// </summary>
    public ExecutionFlags GetStatus () {
        return ((ExecutionFlags)((int)(this.flags & AsyncFlags.StatusMask)));
    }
    
    /// <summary>
    /// Allowed once and only before completion; the flag is set before OnAbort runs, so the hook
    /// already sees the request recorded.
    /// </summary>
    public void EndOperation () {
        if (this.CheckCompleted()) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580244008));
        }
        if (this.IsCompleteRequested()) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580244164));
        }
        this.MarkCompleteRequested();
        this.OnAbort();
    }
    
    /// <summary>
    /// Unlock and Reset both need a prior EndOperation and an unfinished operation, then hand off
    /// to OnResume or OnSuspend.
    /// </summary>
    public void Unlock () {
        if (this.CheckCompleted()) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580244008));
        }
        if (!this.IsCompleteRequested()) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580244198));
        }
        this.OnResume();
    }
    
    public void Reset () {
        if (this.CheckCompleted()) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580244008));
        }
        if (!this.IsCompleteRequested()) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580244198));
        }
        this.OnSuspend();
    }
    
    /// <summary>
    /// A missing EndOperation is reported before disposal, and a stored exception is rethrown
    /// before any result; Token5.Default is returned when HasResult is false.
    /// </summary>
    public object GetResult () {
        if (!this.IsCompleteRequested()) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580244198));
        }
        if (this.IsDisposed()) {
            throw new ObjectDisposedException(StringDecoder2.GetString(1580244096));
        }
        if (this.HasException()) {
            throw this.exception;
        }
        if (this.HasResult()) {
            return this.OnGetResult();
        }
        return Token5.Default;
    }
    
    public void Dispose () {
        this.DisposeCore(true);
        System.GC.SuppressFinalize(this);
    }
    
    /// <summary>
    /// Disposing an unfinished operation throws; the event is set before it is disposed so any
    /// waiter blocked on it is released.
    /// </summary>
    protected virtual void DisposeCore (bool disposing) {
        if (disposing) {
            if (!this.IsCompleted) {
                throw new InvalidOperationException(StringDecoder2.GetString(1580244239));
            }
            System.Threading.ManualResetEvent waitHandle = this.waitHandle;
            if ((waitHandle != null)) {
                waitHandle.Set();
                waitHandle.Dispose();
            }
            this.MarkDisposed();
        }
    }
    
    protected virtual void OnAbort () {
        throw Guard.CreateInvalidState();
    }
    
    protected virtual void OnSuspend () {
        throw Guard.CreateInvalidState();
    }

    protected virtual void OnResume () {
        throw Guard.CreateInvalidState();
    }
    
    protected virtual object OnGetResult () {
        throw Guard.CreateInvalidState();
    }
    
    protected virtual bool HasResult () {
        throw Guard.CreateInvalidState();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected internal void MarkCompleteRequested () {
        this.flags |= AsyncFlags.CompleteRequested;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected internal bool IsCompleteRequested () {
        return ((this.flags & AsyncFlags.CompleteRequested) != 0);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected internal void SetCompleted () {
        this.flags &= ~AsyncFlags.Synchronous;
        this.flags |= AsyncFlags.Completed;
        System.Threading.ManualResetEvent waitHandle = this.waitHandle;
        if ((waitHandle != null)) {
            waitHandle.Set();
        }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected internal bool CheckCompleted () {
        return ((this.flags & AsyncFlags.Completed) != 0);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected internal void SetException (System.Exception exception) {
        this.flags |= AsyncFlags.Faulted;
        this.exception = exception;
        this.SetCompleted();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected internal bool CheckFaulted () {
        return ((this.flags & AsyncFlags.Faulted) != 0);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected internal void MarkSynchronous () {
        this.flags |= AsyncFlags.Synchronous;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected internal void MarkDisposed () {
        this.flags |= AsyncFlags.Disposed;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected internal bool IsDisposed () {
        return ((this.flags & AsyncFlags.Disposed) != 0);
    }
    
    /// <summary>
    /// StatusMask covers the first five flags, and Disposed lies outside it.
    /// </summary>
    [System.Flags()]
    internal enum AsyncFlags {
        
        Created = 1,
        
        CompleteRequested = 2,
        
        Synchronous = 4,
        
        Faulted = 8,
        
        Completed = 16,
        
        StatusMask = 31,
        
        Disposed = 256,
    }
}

/// <summary>
/// Copy and Clone both return a new point with the same coordinates and no owner.
/// </summary>
sealed class Point2D3 : ICloneableVector, ICloneable {
    
    private double x;
    
    private double y;
    
    private NodeList3 owner;
    
    internal Point2D3 (double x, double y) : 
            base() {
        this.x = x;
        this.y = y;
    }
    
    public double GetX () {
        return this.x;
    }
    
    internal void SetX (double value) {
        this.x = value;
    }
    
    public double GetY () {
        return this.y;
    }
    
    internal void SetY (double value) {
        this.y = value;
    }
    
    internal NodeList3 GetOwner () {
        return this.owner;
    }
    
    internal void SetOwner (NodeList3 value) {
        this.owner = value;
    }
    
    public ICloneableVector Copy () {
        return new Point2D3(this.x, this.y);
    }
    
    public void Translate (double dx, double dy) {
        this.x += dx;
        this.y += dy;
    }
    
    /// <summary>
    /// The matrix writes its result straight back into x and y through out arguments.
    /// </summary>
    public void Transform (AffineMatrix6 matrix) {
        matrix.Transform(this.x, this.y, out this.x, out this.y);
    }
    
    public object Clone () {
        return new Point2D3(this.x, this.y);
    }
}

sealed class HeaderWriter : StatePacketEncoder {
	/// <summary>
	/// Each value builds on the previous one: end = djbi + elapsed + djbh + 100, start = end +
	/// djaz, lower = start + djba, previous = lower + djbb unless djay.gbad() is null (then 0), and
	/// upper = djbc; e.g. djbi 10, elapsed 5 and djbh 3 give end 118.
	/// </summary>
	protected override void WriteBody(ScanSettings hdr, long startTime)
	{
		long curTime = gowd.bfpl();
		long elapsed = curTime - startTime;
		long tsize = session.djbi + elapsed + session.djbh + 100L;
		hdr.SetEndTicks(tsize);
		hdr.SetStartTicks(hdr.GetEndTicks() + session.djaz);
		hdr.SetLowerBound(hdr.GetStartTicks() + session.djba);
		hdr.SetPreviousValue((session.djay.gbad() == null) ? 0L : (hdr.GetLowerBound() + session.djbb));
		hdr.SetUpperBound(session.djbc);
		override_prop(hdr);
	}

	/// <summary>
	/// End ticks, start ticks and lower bound are written only when set (non-zero, or not
	/// long.MinValue for the bound), while upper bound and previous value are always written as a
	/// pair truncated to int.
	/// </summary>
	private void override_prop(ScanSettings hdr)
	{
		if (hdr.GetEndTicks() != 0L)
		{
			WriteInteger(hdr.GetEndTicks(), 16, false);
		}
		if (hdr.GetStartTicks() != 0L)
		{
			WriteInteger(hdr.GetStartTicks(), 15, false);
		}
		if (hdr.GetLowerBound() != long.MinValue)
		{
			WriteInteger(hdr.GetLowerBound(), 17, false);
		}
		WriteArray(new int[2] { (int)hdr.GetUpperBound(), (int)hdr.GetPreviousValue() }, 18, false);
	}
}
