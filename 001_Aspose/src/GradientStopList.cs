/*
 * Holds gradient stops in insertion order. AddStop builds each stop from a color and a position,
 * and AreEqual compares two lists stop by stop.
 */
using System.Collections;
using System.Drawing;

/// <summary>
/// Represents a color gradient point collection.
/// </summary>
internal sealed class GradientStopList : CollectionBase {
        public GradientStopList() {
        }

    public GradientStop2 this[int index] => (GradientStop2)InnerList[index];

        public void AddStop(Color color, float position) {
            var stop = new GradientStop2();
            stop.SetColor(color);
            stop.SetPosition(position);
            InnerList.Add(stop);
        }

        internal GradientStop2 GetStop(int index) {
            return (GradientStop2)InnerList[index];
        }

        /// <summary>
        /// The comparison is order-sensitive: counts must match and IsSameAs must hold at every
        /// index. A null other throws on Count.
        /// </summary>
        internal bool AreEqual(GradientStopList other) {
            if (Count != other.Count) {
                return false;
            }

            for (var index = 0; index < InnerList.Count; index++) {
                if (!GetStop(index).IsSameAs(other.GetStop(index))) {
                    return false;
                }
            }

            return true;
        }
}
