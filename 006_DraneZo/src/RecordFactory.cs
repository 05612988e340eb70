/*
 * Base handler whose children come from recordCache, which is built with
 * RecordTypeHolder.CreateRecords as its factory; Process always throws with a message naming the
 * runtime type.
 */
using System;
using System.Text;

[Serializable]
internal class RecordFactory : ArgumentHandler
{
    private static PerThreadCache<ArgumentHandler[]> recordCache = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(RecordTypeHolder.Instance.CreateRecords));
    public override ArgumentHandler[] GetChildren()
    {
        ArgumentHandler[] opList = recordCache.GetValue();
        return opList;
    }

    public override bool Process(ExecutionContext state)
    {
        String error = StringDecoder2.GetString(1580233120);
        throw new Exception(error + GetType().ToString());
    }
    /// <summary>
    /// Writes digits least significant first, inserting each at the front. For i = 100, 100 % 36 =
    /// 28 and then 2, giving the characters at index 2 and 28 of the decoded alphabet; zero yields
    /// the single character at index 0.
    /// </summary>
    protected static String EncodeBase36(int i)
    {
        StringBuilder s = new StringBuilder(13);
        do
        {
            s.Insert(0, StringDecoder2.GetString(1580727941)[i % 36]);
            i /= 36;
        } while (i != 0);

        return s.ToString();
    }

    [Serializable]
    private sealed class RecordTypeHolder
    {
        public static readonly RecordTypeHolder Instance = new RecordTypeHolder();

        /// <summary>
        /// Each call builds 14 new handler instances.
        /// </summary>
        internal ArgumentHandler[] CreateRecords()
        {
            ArgumentHandler[] records =
            {
                new WrapOperation(), new TypeRegistry2(), new CloneRequestHandler(), new ColorPassthrough(),
                new TypeListOperation(), new OperandHandler(), new TypeListHandler2(), new TypedArgumentHandler(),
                new PexSurrogate(), new TypeResolver5(), new ValueReplyHandler(), new TypeMarkerSerializer(),
                new ByteStringWriter(), new NameSerializer()
            };
            return records;
        }
    }
}
