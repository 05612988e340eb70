/// <summary>
/// Six joining classes valued 0 through 5, with non-joining as 0.
/// </summary>
internal enum JoiningType{NON_JOINING=0,
JOIN_CAUSING=1,
DUAL_JOINING=2,
LEFT_JOINING=3,
RIGHT_JOINING=4,
TRANSPARENT=5 
}
