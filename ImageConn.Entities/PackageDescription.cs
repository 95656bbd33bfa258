/*
 * Plain data record for one line of a package, with an optional quantity and sequence number and
 * no behavior.
 */
namespace ImageConn.Entities
{
    public class PackageDescription
    {
        public int PackageDescriptionID { get; set; }
        public int PackageID { get; set; }
        public string Description { get; set; }
        public int? Quantity { get; set; }
        public int? SequenceNumber { get; set; }
        public string ProductImageFile { get; set; }
    }
}
