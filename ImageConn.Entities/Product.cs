/*
 * Mutable catalog record for one product, holding its text, codes, default price, display and
 * pricing flags, and pose settings, all as auto-properties with no logic.
 */
using System;

namespace ImageConn.Entities
{
    public class Product
    {
        public int ProductID { get; set; }
        public string ProductType { get; set; }
        public string ProductSubType { get; set; }
        public string ProductName { get; set; }
        public string ProductDesc { get; set; }
        public string ProductNote { get; set; }
        public string ProductInstructions { get; set; }
        public string ProductImageFile { get; set; }
        public string ProductCode { get; set; }
        public string GpProductCode { get; set; }
        public string LayoutName { get; set; }
        public decimal DefaultPrice { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime CreateDateTime { get; set; }
        public int SequenceNumber { get; set; }
        public string HelpLink { get; set; }
        public bool ChargeShippingFee { get; set; }
        public bool ApplyDiscountPricing { get; set; }
        /// <summary>
        /// A plain int, so an unset link reads as 0 rather than null.
        /// </summary>
        public int LinkedProductID { get; set; }
        public bool IsHidden { get; set; }
        public bool AutoRetouchImage { get; set; }
        /// <summary>
        /// Nothing here keeps IsMultiPose and NbrOfPoses consistent with each other.
        /// </summary>
        public bool IsMultiPose { get; set; }
        public int NbrOfPoses { get; set; }
    }
}
