/*
 * Plain data holder tying a folder path to a job and account, with an imported flag.
 */
namespace VelviNex.Entities
{
    public class Folder
    {
        public int JobId { get; set; }
        public int FolderId { get; set; }
        public string FolderPath { get; set; }
        public bool IsImported { get; set; }
        public int AccountId { get; set; }

    }
}
