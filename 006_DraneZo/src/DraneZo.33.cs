/*
 * Holds several small, unrelated helpers. TriangleShape turns three stored points into a path
 * piece that starts at the paint state's current origin, then moves that origin forward.
 * PerformanceTracker keeps a process-wide stack of timers and adds each timer's elapsed
 * milliseconds to a running total per label. Fnv1aHasher2 computes a 32-bit FNV-1a hash of a
 * string, and RequestLogEntry is a plain record of one request's data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class TriangleShape : IRenderBinder
{
    private ValuePair6 pointA;
    private ValuePair6 pointB;
    private ValuePair6 pointC;

    /// <summary>
    /// Each point is resolved through state.GetPosition, so the state decides what the stored
    /// ValuePair6 values mean as positions.
    /// </summary>
    public void Bind(IPaintState state, ClosedPath path)
    {
        PointF first = state.GetPosition(GetPointA());
        PointF second = state.GetPosition(GetPointB());
        PointF third = state.GetPosition(GetPointC());
        // The origin is read here, before SetOrigin below replaces it. This way the shape begins
        // where the previous piece ended.
        PathShape3 shape = new PathShape3(state.GetOrigin(), first, second, third);
        path.AddChild(shape);
        // Leaves the origin at the third point, so the next binder continues from there; swapping
        // this with the GetOrigin call would make the shape start at its own end.
        state.SetOrigin(third);
    }

    internal ValuePair6 GetPointA()
    {
        return pointA;
    }

    internal void SetPointA(ValuePair6 value)
    {
        pointA = value;
    }

    internal ValuePair6 GetPointB()
    {
        return pointB;
    }

    internal void SetPointB(ValuePair6 value)
    {
        pointB = value;
    }

    internal ValuePair6 GetPointC()
    {
        return pointC;
    }

    internal void SetPointC(ValuePair6 value)
    {
        pointC = value;
    }
}

internal sealed class PerformanceTracker
{
    /// <summary>
    /// Shared by every caller. Repeated scopes with the same label add up, so two 5 ms scopes under
    /// one label report 10.
    /// </summary>
    private static Dictionary<string, long> totals = new Dictionary<string, long>();
    /// <summary>
    /// Used as a stack: scopes must end in reverse order of beginning, or the wrong label gets the
    /// time.
    /// </summary>
    private static List<ElapsedTimer> timers = new List<ElapsedTimer>();

    private static void PushTimer(string label)
    {
        ElapsedTimer timer = new ElapsedTimer(label);
        timers.Add(timer);
    }

    private static ElapsedTimer PopTimer()
    {
        // With no open scope the list is empty and indexing at -1 throws
        // ArgumentOutOfRangeException.
        ElapsedTimer timer = timers[timers.Count - 1];
        timer.Stop();
        timers.RemoveAt(timers.Count - 1);
        return timer;
    }

    public static void BeginScope(string label)
    {
        PushTimer(label);
    }

    /// <summary>
    /// Must follow a BeginScope; it closes the most recently begun scope and adds its time to that
    /// label's total.
    /// </summary>
    public static void EndScope()
    {
        ElapsedTimer timer = PopTimer();
        timer.Stop();
        string label = timer.GetLabel();
        long total = 0L;
        if (totals.ContainsKey(label))
        {
            total = totals[label];
        }
        total += timer.GetElapsedMilliseconds();
        totals[label] = total;
    }

    public static void WriteReport(ILabelSink sink)
    {
        foreach (string key in totals.Keys)
        {
            long total = totals[key];
            // Writes one line per label, in dictionary enumeration order.
            sink.SetLabel(key + StringDecoder2.GetString(1580706615) + total.ToString());
        }
    }
}

internal sealed class TriangleNameProvider : ValueKind3
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1579381457);
    }
}

internal sealed class Fnv1aHasher2
{
    /// <summary>
    /// Null gives 0, while an empty string gives the offset basis 2166136261. For "a", XOR with
    /// 0x61 gives 0x811C9DA4, and multiplying by the prime gives 0xE40C292C. Each UTF-16 char is
    /// mixed in whole, not byte by byte, and the product wraps modulo 2^32 in an unchecked context.
    /// </summary>
    internal static uint ComputeHash(string text)
    {
        uint hash = 0;
        if (text != null)
        {
            hash = 2166136261u;
            for (int i = 0; i < text.Length; i++)
            {
                hash = (text[i] ^ hash) * 16777619u;
            }
        }
        return hash;
    }
}

/// <summary>
/// Only data, with no logic. Nullable members can stay unset when that value is unknown for a
/// request.
/// </summary>
internal sealed class RequestLogEntry
{
    public string RequestId { get; set; }

    public string RequestTraceId { get; set; }

    public long? IdentityUserId { get; set; }

    public string IdentityUserFriendlyId { get; set; }

    public string ClientId { get; set; }

    public long? CustomerId { get; set; }

    public string CustomerIp { get; set; }

    public string CustomerEmail { get; set; }

    public bool? CustomerPaidPlan { get; set; }

    public DateTime? CustomerRegistrationDate { get; set; }

    public long? CustomerSubscription { get; set; }

    public DateTime? SubscriptionSignUpDate { get; set; }

    public string HttpMethod { get; set; }

    public string Request { get; set; }

    public string RequestApiVersion { get; set; }

    public string RequestBody { get; set; }

    public string RequestBodyError { get; set; }

    public string ResponseBody { get; set; }

    public string Parameters { get; set; }

    public string MethodName { get; set; }

    public string Product { get; set; }

    public string Sdk { get; set; }

    public List<RequestInput> InputData { get; set; }

    public List<ResponseOutput> OutputData { get; set; }

    public long ProcessedVolume { get; set; }

    public DateTime RequestStartDate { get; set; }

    public DateTime RequestEndDate { get; set; }

    public int ProcessedDuration { get; set; }

    public string StackTrace { get; set; }

    public bool ResponseSuccessful { get; set; }

    public string ResponseErrorCode { get; set; }

    public long ResponseHttpCode { get; set; }

    public string Description { get; set; }

    public string BillingVersion { get; set; }

    public bool BillingSuccessfull { get; set; }

    public string BillingResponse { get; set; }
}
