/*
 * Pairs a PriceSheetID with a ProductID and two optional prices, with no logic.
 */
namespace ImageConn.Entities
{
    public class PriceSheetProduct
    {
        public int PriceSheetProductID { get; set; }
        public int PriceSheetID { get; set; }
        public int ProductID { get; set; }
        public decimal? RetailPrice { get; set; }
        public decimal? DiscountPrice { get; set; }
    }
}
