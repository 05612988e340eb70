/// <summary>
/// Writer for the script type named MouseEvent that fills the init dictionary it inherits. Each
/// setter stores its value boxed under its own string-table key and replaces any earlier entry.
/// Four longs, a short, a ushort and a MouseEventKind keep their own types in the dictionary.
/// </summary>
[ScriptType]
[ScriptName("MouseEvent")]
internal class MouseEventBinding : EventBase2
{
    internal class MouseEventWriter : EventBase2.InitDictionary
    {
        public void SetLongFirst(long value)
        {
            this[StringTable.Get(243585574)] = value;
        }

        public void SetLongSecond(long value)
        {
            this[StringTable.Get(243585584)] = value;
        }

        public void SetLongThird(long value)
        {
            this[StringTable.Get(243585730)] = value;
        }

        public void SetLongFourth(long value)
        {
            this[StringTable.Get(243585756)] = value;
        }

        public void SetShortValue(short value)
        {
            this[StringTable.Get(243585774)] = value;
        }

        public void SetUShortValue(ushort value)
        {
            this[StringTable.Get(243585787)] = value;
        }

        public void SetKindValue(MouseEventKind value)
        {
            this[StringTable.Get(243475140)] = value;
        }
    }
}
