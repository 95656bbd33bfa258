using System.IO;
using System.Linq;
using VelviNex.Entities;

namespace VelviNex.Client.Image
{
    /// <summary>
    /// Checks a folder chosen for image import before it is queued.
    /// </summary>
    public static class ImageFileValidator
    {
        /// <summary>
        /// The image files the import picks up from a folder.
        /// </summary>
        private static readonly string[] ImagePatterns = { "*.jpg", "*.tif", "*.png" };

        /// <summary>
        /// Valid when the folder exists and holds at least one image directly in it; Value is the
        /// folder path.
        /// </summary>
        public static ServiceResponse<string> ValidateFolder(string folderPath)
        {
            var result = new ServiceResponse<string> { Value = folderPath };
            if (!Directory.Exists(folderPath))
            {
                result.Message = string.Format("The folder '{0}' does not exist.", folderPath);
            }
            else if (!ImagePatterns.Any(p => Directory.EnumerateFiles(folderPath, p).Any()))
            {
                result.Message = string.Format("The folder '{0}' holds no .jpg, .tif or .png images.", folderPath);
            }
            else
            {
                result.IsValid = true;
            }
            return result;
        }
    }
}
