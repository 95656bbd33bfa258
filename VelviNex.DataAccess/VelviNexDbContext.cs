/*
 * Maps the entity classes onto existing database tables for Entity Framework 6. The constructor
 * turns off database initialization, so the context only works against a schema that already
 * matches the model. OnModelCreating keeps table names singular and declares each key explicitly.
 * It also leaves a few properties out of the mapping so that they exist only in memory. Commit is
 * the single save point the context exposes.
 */
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace VelviNex.DataAccess
{
    /// <summary>
    /// Entity Framework 6 context for the VelviNex database. The connection string is read from
    /// the "VelviNex" entry in the application config.
    /// </summary>
    public class VelviNexDbContext : DbContext
    {
        public VelviNexDbContext() : base("name=VelviNex")
        {
            // With a null initializer, EF never creates, drops or checks the database. Schema
            // changes must be made in the database itself.
            Database.SetInitializer<VelviNexDbContext>(null);
        }

        /// <summary>
        /// One DbSet per mapped table. OrderInfo is configured below but has no DbSet here.
        /// </summary>
        public DbSet<Account> AccountSet { get; set; }
        public DbSet<Field> FieldSet { get; set; }
        public DbSet<Folder> FolderSet { get; set; }
        public DbSet<Job> JobSet { get; set; }
        public DbSet<JobsField> JobsFieldSet { get; set; }
        public DbSet<JobType> JobTypeSet { get; set; }
        public DbSet<Order> OrderSet { get; set; }
        public DbSet<OrderService> OrderServiceSet { get; set; }
        public DbSet<Package> PackageSet { get; set; }
        public DbSet<PreOrder> PreOrderSet { get; set; }
        public DbSet<PrinterOffset> PrinterOffsetSet { get; set; }
        public DbSet<PrintSize> PrintSizeSet { get; set; }
        public DbSet<VelviNex.Entities.Program> ProgramSet { get; set; }
        public DbSet<Report> ReportSet { get; set; }
        public DbSet<ReportCategory> ReportCategorySet { get; set; }
        public DbSet<ReportField> ReportFieldSet { get; set; }
        public DbSet<School> SchoolSet { get; set; }
        public DbSet<Service> ServiceSet { get; set; }
        public DbSet<ServiceToJobTypeJoin> ServiceToJobTypeJoinSet { get; set; }
        public DbSet<SubjectData> SubjectDataSet { get; set; }
        public DbSet<SchoolField> SchoolFieldSet { get; set; }
        public DbSet<PreOrderCount> PreOrderCountSet { get; set; }
        public DbSet<JobOpen> JobOpenSet { get; set; }
        public DbSet<PreOrderJobField> PreOrderJobFieldSet { get; set; }
        public DbSet<PreOrderSportsField> PreOrderSportsFieldSet { get; set; }
        public DbSet<PreOrderFieldValue> PreOrderFieldValueSet { get; set; }

        /// <summary>
        /// Discards the affected-row count that SaveChanges returns. Because it is virtual, a
        /// subclass can override it.
        /// </summary>
        public virtual void Commit()
        {
            SaveChanges();
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            // Without this, Account would map to a table named Accounts; now it maps to Account.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

            // Keys are declared explicitly because several names break the Id or TypeNameId
            // convention: Package uses PackagesId, OrderService uses JobOrderServicesId, and
            // ReportField uses FieldId. Without these lines EF would fail to find those keys.
            modelBuilder.Entity<Account>().HasKey(e => e.AccountId);
            modelBuilder.Entity<Field>().HasKey(e => e.FieldId);
            modelBuilder.Entity<Folder>().HasKey(e => e.FolderId);
            modelBuilder.Entity<Job>().HasKey(e => e.JobId);
            modelBuilder.Entity<JobsField>().HasKey(e => e.JobFieldId);
            modelBuilder.Entity<JobType>().HasKey(e => e.JobTypeId);
            modelBuilder.Entity<Order>().HasKey(e => e.OrderId);
            modelBuilder.Entity<OrderService>().HasKey(e => e.JobOrderServicesId);
            modelBuilder.Entity<Package>().HasKey(e => e.PackagesId);
            modelBuilder.Entity<PreOrder>().HasKey(e => e.PreOrderId);
            modelBuilder.Entity<PrinterOffset>().HasKey(e => e.PrinterOffsetId);
            modelBuilder.Entity<PrintSize>().HasKey(e => e.PrintSizeId);
            modelBuilder.Entity<Entities.Program>().HasKey(e => e.ProgramId);
            modelBuilder.Entity<Report>().HasKey(e => e.ReportId);
            modelBuilder.Entity<ReportCategory>().HasKey(e => e.ReportCategoryId);
            modelBuilder.Entity<ReportField>().HasKey(e => e.FieldId);
            modelBuilder.Entity<School>().HasKey(e => e.SchoolId);
            modelBuilder.Entity<Service>().HasKey(e => e.ServiceId);
            modelBuilder.Entity<ServiceToJobTypeJoin>().HasKey(e => e.ServiceJobTypeId);
            modelBuilder.Entity<SubjectData>().HasKey(e => e.SubjectInfoId);
            modelBuilder.Entity<SchoolField>().HasKey(e => e.SchoolFieldId);
            modelBuilder.Entity<PreOrderCount>().HasKey(e => e.PreOrderCountId);

            // JobFields is left out of the mapping, so EF neither loads nor saves it. It holds
            // only what code assigns.
            modelBuilder.Entity<Job>().Ignore(e => e.JobFields);

            // Entity<OrderInfo>() adds this read-only type to the model with OrderId as its key,
            // even though no DbSet exposes it.
            modelBuilder.Entity<OrderInfo>().HasKey(e => e.OrderId);
            modelBuilder.Entity<JobOpen>().HasKey(e => e.JobOpenId);
            modelBuilder.Entity<PreOrderSportsField>().HasKey(e => e.PreOrderSportFieldId);
            // IsSelected and IsRetained are unmapped, so their values are lost whenever a
            // PreOrderJobField is reloaded from the database.
            modelBuilder.Entity<PreOrderJobField>().HasKey(e => e.PreOrderJobFieldId).Ignore(e => e.IsSelected).Ignore(e => e.IsRetained);
            modelBuilder.Entity<PreOrderFieldValue>().HasKey(e => e.PreOrderFieldValueId);
        }
    }
}
