/*
 * Public fields carrying a job id, a base sequence, the image names that need orders, and a
 * full-size flag.
 */
using System.Collections.Generic;

namespace VelviNex.Entities.ReadOnly
{
    public class AddImagesInfo
    {
        public int JobId;
        public int BaseSequence;
        public List<string> ImagesNeedingOrders;
        public bool ImagesAreFullSize;
    }
}
