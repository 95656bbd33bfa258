/*
 * Holds pre-order choices for one subject: a green screen flag and text, product, quantity and
 * download flag. Retouching and Spray are nullable, so they can also hold no value.
 */
using VelviNex.Entities;


namespace VelviNex.Entities.ReadOnly
{
    public class PreOrderData
    {
        public int SubjectDataId { get; set; }
        public bool IsGreenScreen { get; set; }

        public string GreenScreen { get; set; }
        public string ProductName { get; set; } 
        public int Quantity { get; set; }
        public bool? Retouching { get; set; }
        public bool? Spray { get; set; }
        public bool IncludesDownload { get; set; }
    }
}
