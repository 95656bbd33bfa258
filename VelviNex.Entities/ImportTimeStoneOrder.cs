/*
 * Plain data holder for one imported order row with job, record, sequence, image name, crop,
 * rotation and slate values, and a method that fills Roll and Frame from the image path.
 */
namespace VelviNex.Entities
{
    public class ImportTimeStoneOrder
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
        /// ImageName must be set first. For example, with C:\Jobs\Roll7\IMG_001.jpg, Frame becomes
        /// IMG_001 and Roll becomes Roll7.
        /// </summary>
        public void SetRollFrame()
        {
            Frame = ImageName.Substring(ImageName.LastIndexOfAny("/\\".ToCharArray()) + 1);
            // Cuts at the last dot. A name with no dot makes the index -1, and Substring throws.
            Frame = Frame.Substring(0, Frame.LastIndexOf("."));
            // Finds where the frame starts in the full path and stops one character earlier to
            // drop the separator. With no separator in ImageName this is 0 - 1, and the call
            // throws.
            Roll = ImageName.Substring(0, ImageName.LastIndexOf(Frame) - 1);
            Roll = Roll.Substring(Roll.LastIndexOfAny("/\\".ToCharArray()) + 1);
        }
    }
}
