using System.Collections.Generic; using System; internal interface IDrawTarget { void Draw(owa shape); void Fill(owa shape); }
