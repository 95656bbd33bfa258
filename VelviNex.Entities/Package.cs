/*
 * Plain data holder for a program's package: its name, a product id, two separate package ids, and
 * an integer count for each print size column.
 */
namespace VelviNex.Entities
{
    public class Package
    {
        public int PackagesId { get; set; }
        public int ProgramId { get; set; }
        public string PackageName { get; set; }
        public int S10x13 { get; set; }
        public int S8x10 { get; set; }
        public int S5x7 { get; set; }
        public int S4x5 { get; set; }
        public int S3x5 { get; set; }
        public int Wallet { get; set; }
        public int Minis { get; set; }
        public int MM8x10 { get; set; }
        public int MM5x7 { get; set; }
        public int ProductId { get; set; }
        public int PackageId { get; set; }
    }
}
