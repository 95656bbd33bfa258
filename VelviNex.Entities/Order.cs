/*
 * Plain data holder for one order row of a job with the same properties as ImportTimeStoneOrder,
 * and a method that fills Roll and Frame from the image path.
 */
namespace VelviNex.Entities
{
    public class Order
    {
        public int OrderId { get; set; }
        public int JobId { get; set; }
        public int RecId { get; set; }
        public int Sequence { get; set; }
        public string Roll { get; set; }
        public string Frame { get; set; }
        public int Q1 { get; set; }
        public string P1 { get; set; }
        public int Q2 { get; set; }
        public string P2 { get; set; }
        public int Q3 { get; set; }
        public string P3 { get; set; }
        public int Q4 { get; set; }
        public string P4 { get; set; }
        public int Q5 { get; set; }
        public string P5 { get; set; }
        public int Q6 { get; set; }
        public string P6 { get; set; }
        public int Q7 { get; set; }
        public string P7 { get; set; }
        public int Q8 { get; set; }
        public string P8 { get; set; }
        public int Q9 { get; set; }
        public string P9 { get; set; }
        public int Q10 { get; set; }
        public string P10 { get; set; }
        public string ImageName { get; set; }
        public decimal CropX { get; set; }
        public decimal CropY { get; set; }
        public decimal CropW { get; set; }
        public decimal CropH { get; set; }
        public int Rotation { get; set; }
        public bool Slate { get; set; }
        public int AccountId { get; set; }


        /// <summary>
        /// ImageName must be set before calling. For example, with D:\Shoot\Roll12\DSC_0042.jpg,
        /// Frame becomes DSC_0042 and Roll becomes Roll12.
        /// </summary>
        public void SetRollFrame()
        {
            // Takes the text after the last forward or back slash. With no slash the index is -1,
            // so the whole name is kept.
            Frame = ImageName.Substring(ImageName.LastIndexOfAny("/\\".ToCharArray()) + 1);
            // Drops the extension at the last dot. A name with no dot makes this -1, and Substring
            // throws.
            Frame = Frame.Substring(0, Frame.LastIndexOf("."));
            // Ends at the separator just before the frame. Without a parent folder this index
            // becomes -1 and the call throws.
            Roll = ImageName.Substring(0, ImageName.LastIndexOfAny("/\\".ToCharArray()));
            // Keeps only the final folder name. A one-level path such as Roll12\DSC_0042.jpg
            // leaves Roll12 unchanged here.
            Roll = Roll.Substring(Roll.LastIndexOfAny("/\\".ToCharArray()) + 1);
        }
    }
}
