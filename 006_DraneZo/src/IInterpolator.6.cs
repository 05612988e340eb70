using System; internal interface IInterpolator { double Interpolate(double start, double end, double fraction); }
