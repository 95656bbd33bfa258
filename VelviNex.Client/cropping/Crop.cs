namespace cropping
{
    /// <summary>
    /// Crop values of an order, as OrderInfo holds them.
    /// </summary>
    public class Crop
    {
        public decimal X { get; set; }
        public decimal Y { get; set; }
        public decimal W { get; set; }
        public decimal H { get; set; }
    }
}
