/*
 * Holds one order row with job, record and account keys, ten paired int and string slots, the
 * image name, crop values, rotation and slate flag, plus counts and previous and next record ids.
 * SetRollFrame derives Roll and Frame from ImageName, so ImageName must be set first.
 */
using VelviNex.Entities;



namespace VelviNex.Entities.ReadOnly
{
    public class OrderInfo
    {
        public int OrderId { get; set; }
        public int JobId { get; set; }
        public int RecId { get; set; }
        public int OrderSeq { get; set; }

        public int FilterSeq { get; set; }
        public int FilterSet { get; set; }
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
        /// Splits ImageName at its last '/' or '\\'. For example, "x/Roll01/IMG_5.jpg" gives Frame
        /// "IMG_5" and Roll "Roll01". "Roll01/IMG_5.jpg" also gives Roll "Roll01": the second
        /// search returns -1, and adding one makes the start 0.
        /// </summary>
        public void SetRollFrame()
        {
            Frame = ImageName.Substring(ImageName.LastIndexOfAny("/\\".ToCharArray()) + 1);
            // Cuts the text from the last dot onward. A file name with no dot makes LastIndexOf
            // return -1, and Substring then throws.
            Frame = Frame.Substring(0, Frame.LastIndexOf("."));
            // Ends at the separator before the file name. Throws when the name has no folder
            // part.
            Roll = ImageName.Substring(0, ImageName.LastIndexOfAny("/\\".ToCharArray()));
            Roll = Roll.Substring(Roll.LastIndexOfAny("/\\".ToCharArray()) + 1);
        }

        public int JobRecordCount { get; set; }

        public int JobImageCount { get; set; }
        public bool AllowEdit { get; set; }
        public int PreviousRecId { get; set; }
        public int NextRecId { get; set; }
        public int Filter { get; set; }

        public string FilterCountDisplay { get; set; }
    }
}
