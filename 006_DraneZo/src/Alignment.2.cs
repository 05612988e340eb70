using System; internal enum Alignment : int { NormalHorizontal, Left, Centre, Right, ContinuousHorizontal }
