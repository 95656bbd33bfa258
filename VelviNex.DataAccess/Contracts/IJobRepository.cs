/*
 * Job repository contract that extends generic CRUD with deletion taking a job and an account id,
 * read-only job info and detail report lookups, and bar code import.
 */
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.DataAccess.Contracts
{
    using VelviNex.DataAccess.Core;

    public interface IJobRepository : IRepository<Job>
    {
        void DeleteStoredProc(int jobId, int accountId);
        JobInfo GetJobInfoById(int jobId);
        JobDetailReport GetJobDetailReport(int jobId);
        void BarCodeImport(BarCodeImportRequest barCodeImportRequest);
    }
}
