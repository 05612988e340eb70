using System; internal enum ColorSpaceKind : int { RGB, CMYK, GRAY }
