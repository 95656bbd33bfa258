/*
 * Keeps one open/closed record per job and lets callers read, open and close it. Open updates the
 * job's existing record or adds the given one. Close marks the record closed. Both commit through
 * the unit of work before returning.
 */
using System;
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.Business.Services
{
    public class JobOpenService : IJobOpenService
    {
        private readonly IJobOpenRepository _jobOpenRepository;
        private readonly IUnitOfWork _unitOfWork;

        public JobOpenService(IJobOpenRepository jobOpenRepository, IUnitOfWork unitOfWork)
        {
            _jobOpenRepository = jobOpenRepository;
            _unitOfWork = unitOfWork;
        }

        public JobOpen Get(int jobId)
        {
            return _jobOpenRepository.Get(o => o.JobId == jobId);
        }

        /// <summary>
        /// Returns the record only when the job is marked open; a null result means either no
        /// record or a closed one.
        /// </summary>
        public JobOpen IsOpen(int jobId)
        {
            return _jobOpenRepository.Get(o => o.JobId == jobId && o.IsOpen);
        }

        public JobOpen Open(JobOpen jobOpen)
        {
            // When a record exists, only OpenDate and Computer are taken from the argument; other
            // values on jobOpen are ignored.
            var original = _jobOpenRepository.Get(o => o.JobId == jobOpen.JobId);
            if (original == null)
            {
                jobOpen.CloseDate = null;
                jobOpen.IsOpen = true;
                _jobOpenRepository.Add(jobOpen);
            }
            else
            {
                original.CloseDate = null;
                original.IsOpen = true;
                original.OpenDate = jobOpen.OpenDate;
                original.Computer = jobOpen.Computer;
                _jobOpenRepository.Update(original);
            }
            _unitOfWork.Commit();
            // Reads back after the commit so the caller gets the stored record rather than the
            // passed-in object.
            return _jobOpenRepository.Get(o => o.JobId == jobOpen.JobId);
        }

        public void Close(int id)
        {
            var original = _jobOpenRepository.Get(o => o.JobId == id);
            // Closing a job with no record does nothing and commits nothing.
            if (original == null) return;
            original.IsOpen = false;
            // Uses local time on the machine running this code.
            original.CloseDate = DateTime.Now;
            original.Computer = string.Empty;
            _jobOpenRepository.Update(original);
            _unitOfWork.Commit();
        }
    }
}
