/*
 * Flat projection joining product fields with a retail price and a VelviNexProductType string.
 */
namespace ImageConn.Entities.ReadOnly
{
    public class PriceSheetProductExtended
    {
        public string ProductType { get; set; }
        /// <summary>
        /// Non-nullable, unlike PriceSheetProduct.RetailPrice, so it defaults to 0.
        /// </summary>
        public decimal RetailPrice { get; set; }
        public string ProductName { get; set; }
        public string ProductSubType { get; set; }
        public string ProductDesc { get; set; }
        public string ProductNote { get; set; }
        public int ProductID { get; set; }
        public string VelviNexProductType { get; set; }
    }
}
