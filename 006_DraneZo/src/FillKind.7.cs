using System.Resources; using System; internal enum FillKind : int { Solid, Hatch, Texture, LinearGradient, PathGradient }
