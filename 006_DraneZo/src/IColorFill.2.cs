using System; internal interface IColorFill { void Fill(int index, System.Drawing.Color color, float opacity); }
