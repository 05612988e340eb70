/*
 * Groups one service's metric instruments behind single-purpose recording methods. The constructor
 * fetches every counter and histogram once from a helper group of the LazyHelperBase. Each method
 * then writes a fixed delta or a caller's value, sometimes with fixed tag pairs. Paired increment
 * and decrement methods write +1 and -1 to the same counter, so callers must match them for the
 * running value to return to where it started.
 */
using System.Collections.Generic;

internal sealed class ServiceMetrics
{
    /// <summary>
    /// sessionCounter, requestCounter and retryCounter receive both +1 and -1 writes; errorCounter
    /// and failureCounter are only ever written with +1.
    /// </summary>
    private readonly ValueWriter3<int> sessionCounter;
    private readonly ValueWriter3<int> retryCounter;
    private readonly MetricWriter<int> errorCounter;
    private readonly MetricWriter<int> failureCounter;
    private readonly ValueAttributeBase<int> sizeAHistogram;
    private readonly ValueAttributeBase<int> sizeBHistogram;
    private readonly ValueAttributeBase<int> latencyHistogram;
    private readonly ValueAttributeBase<int> queueTimeHistogram;
    private readonly ValueAttributeBase<int> taggedHistogram;
    private readonly ValueWriter3<int> requestCounter;
    /// <summary>
    /// sessionMarker is only written with +1; start and end are told apart by a tag value, so both
    /// events add up rather than cancel.
    /// </summary>
    private readonly ValueWriter3<int> sessionMarker;
    private readonly ValueWriter3<int> sessionHandleCounter;
    private readonly ValueAttributeBase<int> bytesHistogram;
    private readonly ValueAttributeBase<int> itemsHistogram;
    private readonly ValueAttributeBase<int> labeledHistogram;

    /// <summary>
    /// Each field is assigned once here and never replaced, so the instruments are fetched once per
    /// instance.
    /// </summary>
    public ServiceMetrics(LazyHelperBase helpers)
    {
        sessionMarker = helpers.GetFirstHelper().CreateSessionMarker();
        sessionHandleCounter = helpers.GetFirstHelper().CreateSessionHandleCounter();
        retryCounter = helpers.GetSecondHelper().CreateRetryCounter();
        errorCounter = helpers.GetSecondHelper().CreateErrorCounter();
        failureCounter = helpers.GetSecondHelper().CreateFailureCounter();
        sizeAHistogram = helpers.GetSecondHelper().CreateSizeAHistogram();
        sizeBHistogram = helpers.GetSecondHelper().CreateSizeBHistogram();
        labeledHistogram = helpers.GetFourthHelper().CreateLabeledHistogram();
        sessionCounter = helpers.GetFifthHelper().CreateSessionCounter();
        latencyHistogram = helpers.GetFifthHelper().CreateLatencyHistogram();
        requestCounter = helpers.GetSixthHelper().CreateRequestCounter();
        queueTimeHistogram = helpers.GetSixthHelper().CreateQueueTimeHistogram();
        taggedHistogram = helpers.GetSixthHelper().CreateTaggedHistogram();
        bytesHistogram = helpers.GetSeventhHelper().CreateBytesHistogram();
        itemsHistogram = helpers.GetSeventhHelper().CreateItemsHistogram();
    }

    public void IncrementSessions()
    {
        sessionCounter.Write(1);
    }

    public void DecrementSessions()
    {
        sessionCounter.Write(-1);
    }

    public void RecordLatency(int value)
    {
        latencyHistogram.SetValue(value);
    }

    public void RecordQueueTime(int value)
    {
        queueTimeHistogram.SetValue(value);
    }

    /// <summary>
    /// Fast and slow records share one histogram and one tag key and differ only in the tag value.
    /// </summary>
    public void RecordTaggedFast(int value)
    {
        taggedHistogram.SetValue(value,
            new KeyValuePair<string, object>(StringDecoder2.GetString(1580452380), StringDecoder2.GetString(1580452368)));
    }

    public void RecordTaggedSlow(int value)
    {
        taggedHistogram.SetValue(value,
            new KeyValuePair<string, object>(StringDecoder2.GetString(1580452380), StringDecoder2.GetString(1580452384)));
    }

    public void IncrementRequests()
    {
        requestCounter.Write(1);
    }

    public void DecrementRequests()
    {
        requestCounter.Write(-1);
    }

    public void RecordBytes(int value)
    {
        bytesHistogram.SetValue(value);
    }

    public void RecordItems(int value)
    {
        itemsHistogram.SetValue(value);
    }

    public void MarkSessionStart()
    {
        sessionMarker.Write(1,
            new KeyValuePair<string, object>(StringDecoder2.GetString(1580452400), StringDecoder2.GetString(1580714816)));
    }

    public void MarkSessionEnd()
    {
        sessionMarker.Write(1,
            new KeyValuePair<string, object>(StringDecoder2.GetString(1580452400), StringDecoder2.GetString(1580452551)));
    }

    /// <summary>
    /// This pair goes through CounterExtensions rather than Write, unlike the other paired
    /// counters.
    /// </summary>
    public void StartSessionHandle()
    {
        CounterExtensions.Increment(sessionHandleCounter);
    }

    public void StopSessionHandle()
    {
        CounterExtensions.Decrement(sessionHandleCounter);
    }

    /// <summary>
    /// A fresh two-element tag array is built on each call, with the category under one key and the
    /// status under the same key the tagged histogram uses.
    /// </summary>
    public void RecordLabeled(int value, string category, string status)
    {
        var tags = new KeyValuePair<string, object>[2];
        tags[0] = new KeyValuePair<string, object>(StringDecoder2.GetString(1580452567), category);
        tags[1] = new KeyValuePair<string, object>(StringDecoder2.GetString(1580452380), status);
        labeledHistogram.SetValues(value, tags);
    }

    /// <summary>
    /// The Ok, Skip, None and Other variants pass one fixed category and differ only in the status
    /// string.
    /// </summary>
    public void RecordLabeledOk(int value)
    {
        RecordLabeled(value, StringDecoder2.GetString(1580452586), StringDecoder2.GetString(1580452602));
    }

    public void RecordLabeledSkip(int value)
    {
        RecordLabeled(value, StringDecoder2.GetString(1580452586), StringDecoder2.GetString(1580452495));
    }

    public void RecordLabeledNone(int value)
    {
        RecordLabeled(value, StringDecoder2.GetString(1580452586), StringDecoder2.GetString(1580452483));
    }

    public void RecordLabeledOther(int value)
    {
        RecordLabeled(value, StringDecoder2.GetString(1580452586), StringDecoder2.GetString(1580452499));
    }

    public void IncrementRetries()
    {
        retryCounter.Write(1);
    }

    public void DecrementRetries()
    {
        retryCounter.Write(-1);
    }

    public void IncrementErrors()
    {
        errorCounter.Write(1);
    }

    public void IncrementFailures()
    {
        failureCounter.Write(1);
    }

    /// <summary>
    /// Both size histograms record the caller's value as given, with no tags; nothing here scales
    /// or checks it.
    /// </summary>
    public void RecordSizeA(int value)
    {
        sizeAHistogram.SetValue(value);
    }

    public void RecordSizeB(int value)
    {
        sizeBHistogram.SetValue(value);
    }
}
