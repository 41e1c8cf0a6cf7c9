// Stand-in for Unity IAP (UnityEngine.Purchasing): products, their definitions and the purchase event.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }

        public string id { get; private set; }

        public string storeSpecificId { get; private set; }

        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }

        /// <summary>
        /// Always true in this stub, while Unity IAP reports availability from the store's product
        /// data.
        /// </summary>
        public bool availableToPurchase
        {
            get { return true; }
        }

        /// <summary>
        /// The receipt of the last paid purchase; null before one.
        /// </summary>
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            products = definitions.Select(d => new Product(d)).ToList();
        }

        public Product WithID(string id)
        {
            return products.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }
}
