/*
 * Carries one flat row of order image preview data: job, record and order-sequence keys, filter
 * sequence and set, subject names, image name, filter value and four decimal crop values.
 */
using VelviNex.Entities;



namespace VelviNex.Entities.ReadOnly
{
    public class OrderImagePreview
    {
        public int JobId { get; set; }
        public int RecId { get; set; }
        public int OrderSeq { get; set; }

        public int FilterSeq { get; set; }
        public int FilterSet { get; set; }
        public string ImageName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int Filter { get; set; }
        public decimal CropX { get; set; }
        public decimal CropY { get; set; }
        public decimal CropW { get; set; }
        public decimal CropH { get; set; }
    }
}
