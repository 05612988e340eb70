using System; internal interface IVisitorSink { void Accept(lmv visitor); }
