using System.Resources; using System; internal enum FunctionKind : int { Normal, Async, Generator, AsyncGenerator }
