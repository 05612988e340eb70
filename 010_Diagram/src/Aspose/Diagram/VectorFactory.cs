namespace Aspose.Diagram
{
    internal sealed class VectorFactory
    {
        /// <summary>
        /// Creates a data array that holds <paramref name="lengthsScale"/> and <paramref name="offset"/>.
        /// </summary>
        public static IDataArray CreateVector(double lengthsScale, double offset)
        {
            // The order is fixed: lengthsScale at index 0 and offset at index 1. Refresh runs
            // after the values are set.
            double[] values = new double[] { lengthsScale, offset };
            PointPairHolder holder = new PointPairHolder();
            holder.SetValues(values);
            holder.Refresh();
            return holder;
        }
    }
}
