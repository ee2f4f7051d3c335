// Stand-in for UnityEngine.Purchasing's product data types (data only; the store is EasyMobile's stand-in).
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; internal set; }

        public ProductMetadata metadata { get; internal set; }

        public string receipt { get; internal set; }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }

        public string localizedPriceString { get; internal set; }

        public string isoCurrencyCode { get; internal set; }
    }
}
