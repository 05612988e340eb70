using System; internal enum ImageKind : int { Default, Picture, Photo, Graph, Last }
