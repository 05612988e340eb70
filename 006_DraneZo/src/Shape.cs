using System.IO; using System; internal abstract class Shape { public abstract void Draw(); public abstract void Transform(); }
