using System; internal enum FontFormat : int { TTF, Type1, CFF, OTF }
