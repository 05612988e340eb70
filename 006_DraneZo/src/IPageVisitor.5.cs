using System.IO; using System.Runtime.CompilerServices; using System; internal interface IPageVisitor { void Visit(DraneZo.Page page, mff context); void Enter(DraneZo.Page page); void Leave(); }
