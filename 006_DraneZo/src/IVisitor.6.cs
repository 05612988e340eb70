using System.IO; using System; internal interface IVisitor { void Visit(xug node); }
