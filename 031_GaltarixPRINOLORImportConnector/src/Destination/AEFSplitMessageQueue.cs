/*
 * Splits a list of messages into consecutive runs whose shared batch field values agree, then sums
 * each run's expected-total fields and writes the sum back into every message of that run.
 * SplitMessageQueue does the splitting lazily, the first time it is enumerated, and keeps the runs
 * in a list. SplitMessageQueueEnum then walks that same list, yielding one List<Message> per run.
 * Messages are changed in place, so the caller's Message objects see the summed totals. Grouping
 * follows order, not key: messages with values A, A, B, A give three runs, [A, A], [B] and [A].
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Destination
{
    class SplitMessageQueue : IEnumerable
    {
        /// <summary>
        /// The caller's list itself, not a copy; its order decides how the runs are formed.
        /// </summary>
        private List<Message> _bcMessageQueue;
        /// <summary>
        /// One entry per run, filled by SplitQueue; an empty list means no split has happened yet.
        /// </summary>
        private List<List<Message>> _splittedQueues;
        Logger _logger = Logger.GetLoggerInstance(typeof(SplitMessageQueue));

        public SplitMessageQueue(List<Message> bcMessageQueue)
        {
            _bcMessageQueue = bcMessageQueue;
            _splittedQueues = new List<List<Message>>();
        }

        // required by IEnumerable
        public System.Collections.IEnumerator GetEnumerator()
        {
            // The queue is split on the first enumeration only; later enumerations reuse the groups.
            if (_splittedQueues.Count == 0)
                SplitQueue();
            return new SplitMessageQueueEnum(_splittedQueues);
        }

        private void SplitQueue()
        {
            int queueIndex = 0;
            // The run's reference values come from its first message. Index 0 is read before the
            // loop, so an empty input list throws ArgumentOutOfRangeException here.
            IDictionary<String, String> _batchMappedFields = _bcMessageQueue[queueIndex].MappedBatchFields;
            List<Message> subMsgQueue = new List<Message>();

            for (; queueIndex < _bcMessageQueue.Count; queueIndex++)
            {
                // The first pass compares message 0 with itself, which always matches, so no empty
                // run is ever added. The casts throw InvalidCastException if MappedBatchFields is
                // not a Dictionary<String, String>.
                bool bSameValues = CompareBatchFields((Dictionary<String, String>)_batchMappedFields, (Dictionary<String, String>)_bcMessageQueue[queueIndex].MappedBatchFields);

                if (!bSameValues)
                {
                    SumBatchTotals(subMsgQueue);
                    _splittedQueues.Add(subMsgQueue);

                    subMsgQueue = new List<Message>();
                    // A differing message starts a new run and becomes its reference, so later
                    // messages are compared against the run's first message, not against the
                    // message just before them.
                    _batchMappedFields = _bcMessageQueue[queueIndex].MappedBatchFields;
                }
                subMsgQueue.Add(_bcMessageQueue[queueIndex]);
            }

            // Flushes the last run, which the loop never closes itself.
            if (subMsgQueue.Count > 0)
            {
                SumBatchTotals(subMsgQueue);
                _splittedQueues.Add(subMsgQueue);
            }
        }

        /// <summary>
        /// Totals are kept per run: for each key, the parseable values across the run are added up,
        /// then every message that has that key gets the run total as a string. Example: values
        /// "10" and "5.5" for one key give "15.5" in both messages.
        /// </summary>
        private void SumBatchTotals(List<Message> subMsgQueue)
        {
            Dictionary<String, Decimal> _batchTotals = new Dictionary<string, decimal>();
            Dictionary<String, String>.KeyCollection expectedTotalFieldKeys;

            foreach (Message msg in subMsgQueue)
            {
                expectedTotalFieldKeys = msg.MappedExpectedTotalFields.Keys;
                if (expectedTotalFieldKeys != null)
                {
                    foreach (String expectedTotalFieldKey in expectedTotalFieldKeys)
                    {
                        Decimal dValue = 0;
                        // Decimal.TryParse follows the current culture. A value that fails is
                        // logged and left out of the sum, yet that message still receives the
                        // total below because it has the key.
                        if (Decimal.TryParse(msg.MappedExpectedTotalFields[expectedTotalFieldKey], out dValue))
                        {
                            if (_batchTotals.ContainsKey(expectedTotalFieldKey))
                                _batchTotals[expectedTotalFieldKey] += dValue;
                            else
                                _batchTotals.Add(expectedTotalFieldKey, dValue);
                        }
                        else
                            _logger.Error(String.Format("The value '{0}' of the BatchExpectedTotal field '{1}' can't be converted to numeric value !", msg.MappedExpectedTotalFields[expectedTotalFieldKey], expectedTotalFieldKey));
                    }
                }
            }

            //add sum values in each object in the queue
            Dictionary<String, Decimal>.KeyCollection totalFieldKeys = _batchTotals.Keys;
            if (totalFieldKeys != null)
            {
                foreach (String sBatchTotalFieldName in totalFieldKeys)
                {
                    decimal sum = _batchTotals[sBatchTotalFieldName];
                    foreach (Message msgItem in subMsgQueue.FindAll(delegate(Message msg) { return msg.MappedExpectedTotalFields.ContainsKey(sBatchTotalFieldName); }))
                    {
                        msgItem.MappedExpectedTotalFields[sBatchTotalFieldName] = sum.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when a key present in both dictionaries has different values. Keys
        /// found on just one side are ignored, so {X:1} and {X:1, Y:2} count as the same batch.
        /// </summary>
        private bool CompareBatchFields(Dictionary<String, String> batchMappedFieldsFirst, Dictionary<String, String> batchMappedFieldsNew)
        {
            Dictionary<String, String>.KeyCollection batchMappedFieldKeys = batchMappedFieldsNew.Keys;

            if (batchMappedFieldKeys != null)
            {
                foreach (String sBatchFieldName in batchMappedFieldKeys)
                {
                    // String != compares by value and is case-sensitive.
                    if (batchMappedFieldsFirst.ContainsKey(sBatchFieldName) &&
                        (batchMappedFieldsNew[sBatchFieldName] != batchMappedFieldsFirst[sBatchFieldName]))
                        return false;
                }
            }
            return true;
        }
    }

    // Enumerator over the split queues
    class SplitMessageQueueEnum : IEnumerator
    {
        private List<List<Message>> _bcSplittedQueues;
        /// <summary>
        /// Starts before the first run, so MoveNext must be called before Current is read.
        /// </summary>
        private int _position = -1;

        public SplitMessageQueueEnum(List<List<Message>> bcSplittedQueues)
        {
            _bcSplittedQueues = bcSplittedQueues;
        }

        // required by IEnumerator
        public bool MoveNext()
        {
            // Each call advances one run; once past the end it keeps returning false.
            _position++;
            return (_position < _bcSplittedQueues.Count);
        }

        // required by IEnumerator
        public void Reset()
        {
            _position = -1;
        }

        // required by IEnumerator
        public object Current
        {
            get
            {
                try
                {
                    return _bcSplittedQueues[_position];
                }
                catch (IndexOutOfRangeException)
                {
                    throw new System.InvalidOperationException();
                }
            }
        }
    }
}
