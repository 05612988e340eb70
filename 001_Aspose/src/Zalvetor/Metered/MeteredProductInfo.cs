/*
 * Holds a product name and a plugin flag, built by MeteredBillingService.GetProductInfo; a null
 * name throws ArgumentNullException.
 */
using System;

namespace Zalvetor.Metered
{
    class MeteredProductInfo
    {
        internal MeteredProductInfo(string productName, bool isPluginProduct)
        {
            if (productName == null) throw new System.ArgumentNullException("productName");
            this.ProductName = productName;
            this.IsPluginProduct = isPluginProduct;
        }

        internal string ProductName { get; private set; }
        internal bool IsPluginProduct { get; private set; }
    }
}
