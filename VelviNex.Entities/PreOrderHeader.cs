/*
 * Plain data holder for a pre-order header: customer, studio, photographer, school and subject
 * links, status, money amounts, payment key and chosen options.
 */
using System;

namespace VelviNex.Entities
{
    public class PreOrderHeader
    {
        public int PreOrderHeaderId { get; set; }
        public int CustomerId { get; set; }
        public int StudioId { get; set; }
        public int? PhotographerId { get; set; }
        public string OrderStatus { get; set; }
        public decimal OrderSubTotal { get; set; }
        /// <summary>
        /// Tax, shipping and discount are nullable while subtotal and total are not, so null here
        /// means no amount was set.
        /// </summary>
        public decimal? OrderTax { get; set; }
        public decimal? OrderShipping { get; set; }
        public decimal OrderTotal { get; set; }
        public DateTime? OrderDateTime { get; set; }
        public string PaymentKey { get; set; }
        public int SubjectDataId { get; set; }
        public bool IsGreenScreen { get; set; }
        public string GreenScreen { get; set; }
        public int SchoolId { get; set; }
        public int? PreOrderId { get; set; }
        public bool? Retouching { get; set; }
        public bool? Spray { get; set; }
        public bool IncludesDownload { get; set; }
        public decimal? DiscountAmt { get; set; }
    }
}
