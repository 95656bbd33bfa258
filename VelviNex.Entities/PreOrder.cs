/*
 * Plain data holder for a school's pre-order setup: password, price sheet, shoot and last order
 * dates, offered options, archive and delete flags, and discount and shipping settings.
 */
using System;

namespace VelviNex.Entities
{
    public class PreOrder
    {
        public int PreOrderId { get; set; }
        public string SchoolName { get; set; }
        /// <summary>
        /// Nullable, so a pre-order need not point to a school id; SchoolName is a separate plain
        /// string.
        /// </summary>
        public int? SchoolId { get; set; }
        public string Password { get; set; }
        public int PriceSheetId { get; set; }
        public DateTime ShootDate { get; set; }
        public DateTime LastDateToOrder { get; set; }
        public bool GreenScreen { get; set; }
        public string AccountNumber { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// The nullable bools here and below have three states, so null is not the same as false.
        /// </summary>
        public bool? OfferRetouching { get; set; }
        public bool? OfferSpray { get; set; }
        public bool HasDatabase { get; set; }
        public string JobName { get; set; }
        public string OrderType { get; set; }
        public bool IsArchived { get; set; }
        public bool IsDeleted { get; set; }
        public bool ShowInfoPage { get; set; }
        public bool OfferDigitalDownload { get; set; }
        public string Town { get; set; }
        public string League { get; set; }
        public int? NumberOfSiblings { get; set; }
        public int? PercentageOff { get; set; }
        public DateTime? LastShootDate { get; set; }

        public decimal ShippingFee { get; set; }
        public bool? IsStaffDiscount { get; set; }
        public bool? IsUnderclassOnly { get; set; }
        public bool? IsRetake { get; set; }
    }
}
