using System; internal sealed class Range { public int Start; public int End; }
