/// <summary>
/// Delegate that reduces an array of qso values to a single qso.
/// </summary>
delegate qso ArrayTransform(qso[] p0);
