/*
 * Forwards metered-key setup and consumption queries to ResourceLoader2's context, which runs code
 * from its resource stream; the key methods pass this instance and both keys.
 */
namespace Aspose.Font {
    public class Metered {
        public void SetMeteredKey(string publicKey, string privateKey) {
            ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iJQ-n-c!", new object[] {this, publicKey, privateKey});
        }

        private void SetMeteredKeyCore(string publicKey, string privateKey) {
            ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iIe-n->j", new object[] {this, publicKey, privateKey});
        }

        /// <summary>
        /// The result is unboxed to decimal, so a null or non-decimal result throws instead of
        /// converting.
        /// </summary>
        public static decimal GetConsumptionQuantity() {
            return (decimal)ResourceLoader2.GetContext().EvaluateFromStream(ResourceLoader2.GetResourceStream(), "", null);
        }

        public static decimal GetConsumptionCredit() {
            return (decimal)ResourceLoader2.GetContext().EvaluateFromStream(ResourceLoader2.GetResourceStream(), "", null);
        }
    }
}
