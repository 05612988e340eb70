/// <summary>
/// Splits a path segment by moving points one at a time from the front of the source into a head
/// segment while the head's __n25f9d5a6fb83abdaae958eca value stays below minLength. It returns the
/// head and the remainder, or the source alone when no point moved.
/// </summary>
internal sealed class CurveSplitter : CurveOperationBase {
	public override PathPoint[] Split(float minLength, PathPoint point) {
		var result = new System.Collections.Generic.List<PathPoint>();
		var source = (PathSegment2)point;
		PathPoint current;
		var cut = false;

		var head = (PathSegment2)source.__nd38185df3b37194fc5a274b6();

		if (head.__n25f9d5a6fb83abdaae958eca() < minLength) {
			while (source.__n9d7342f3e0a87adfed5bdc0e() > 0) {
				current = source.__n476f55337e8738e315c3c9f1(0);
				var saved = current.__n19e4addd7292f607e494f197();
				head.__n54481d43cd02da5987b59736(current);
				// The point that lifts the head to minLength is removed from the head again and
				// its saved state restored, so it stays in the source.
				if (head.__n25f9d5a6fb83abdaae958eca() >= minLength) {
					head.__n9013f94610a34a3f7960970b(head.__n9d7342f3e0a87adfed5bdc0e() - 1);
					current.__n889b7708ea2e48a0b6f39d92(saved);
					break;
				} else {
					source.__n9013f94610a34a3f7960970b(0);
					cut = true;
				}
			}
		}

		// cut is set only after a point actually left the source.
		if (cut) result.Add(head);
		result.Add(source);
		return result.ToArray();
	}
}
