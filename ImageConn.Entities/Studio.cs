/*
 * Mutable profile record for a studio, holding its address lines, owner and contact details,
 * watermark, header and footer text, and optional fees and rates, with data only.
 */
using System;

namespace ImageConn.Entities
{
    public class Studio
    {
        public int StudioID { get; set; }
        public string StudioName { get; set; }
        public string StudioDesc { get; set; }
        public string StudioAddress1 { get; set; }
        public string StudioAddress2 { get; set; }
        public string StudioAddress3 { get; set; }
        public string StudioCity { get; set; }
        public string StudioState { get; set; }
        public string StudioZipCode { get; set; }
        /// <summary>
        /// The ZIP code and its plus-4 part are separate strings with no format checks.
        /// </summary>
        public string StudioZipPlus4 { get; set; }
        public string StudioEmailAddress { get; set; }
        public string OwnerFirstName { get; set; }
        public string OwnerLastName { get; set; }
        public string AccountNumber { get; set; }
        public string ContactFirstName { get; set; }
        public string ContactLastName { get; set; }
        public string ContactPhone { get; set; }
        public string ContactEmail { get; set; }
        public string ImageWaterMarkText { get; set; }
        public string WebSiteURL { get; set; }
        public string HeaderImageFile { get; set; }
        public string FooterText { get; set; }
        public string FooterCopyrightText { get; set; }
        /// <summary>
        /// Nullable, as are ShippingFee, CreateDate and StudioControlCommissionRate, so callers
        /// must handle missing values.
        /// </summary>
        public decimal? CommissionRate { get; set; }
        public decimal? ShippingFee { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// A second rate, kept apart from CommissionRate; the class does not relate the two.
        /// </summary>
        public decimal? StudioControlCommissionRate { get; set; }
    }
}
