/*
 * Classifies an image by its width-to-height ratio, rounded to two places and compared with 0.8:
 * below is a full image, at or above is 8x10. A missing file yields 0.8 and so counts as 8x10.
 */
using System.Drawing;
using System.IO;
using System.Windows;

namespace VelviNex.Client.Core
{
    public class ImageHelper
    {
        public const double ImageRatio8X10 = 0.8;

        public static bool IsFullImage(string fullImagePath)
        {
            var ratio = CalculateRatio(fullImagePath);
            return ratio < ImageRatio8X10;
        }

        public static bool Is8X10Ratio(string fullImagePath)
        {
            var ratio = CalculateRatio(fullImagePath);
            return ratio >= ImageRatio8X10;
        }

        private static double CalculateRatio(string fullImagePath)
        {
            if(File.Exists(fullImagePath))
            {
                using (var img = System.Drawing.Image.FromFile(fullImagePath))
                {
                    // For example, 1600x2400 gives 0.67, a full image, and 2400x3000 gives 0.8, an
                    // 8x10.
                    return System.Math.Round(((double)img.Width)/img.Height, 2);
                }
            }
            return ImageRatio8X10;
        }
    }
}
