/*
 * Supplies three fixed job types, Underclass (1006), Sport (1007) and Event (1008), all stamped
 * with the same StatusChangedDate. They are built once on the first read of Instance and handed
 * out read-only through Repository.
 */
using System;
using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.HardcodedLookups
{
    public class JobTypes
    {
        private static JobTypes _instance;

        private readonly List<JobType> _simulatedRepository;

        public IList<JobType> Repository
        {
            get { return _simulatedRepository.AsReadOnly(); }
        }

        private JobTypes()
        {
            // Entries are added in id order, so Repository lists them as 1006, 1007, 1008.
            _simulatedRepository = new List<JobType>();
            _simulatedRepository.Add(new JobType { JobTypeId = 1006, JobTypeDesc = "Underclass", StatusChangedDate = new DateTime(2016, 3, 22, 0, 0, 0, 0)});
            _simulatedRepository.Add(new JobType { JobTypeId = 1007, JobTypeDesc = "Sport", StatusChangedDate = new DateTime(2016, 3, 22, 0, 0, 0, 0)});
            _simulatedRepository.Add(new JobType { JobTypeId = 1008, JobTypeDesc = "Event", StatusChangedDate = new DateTime(2016, 3, 22, 0, 0, 0, 0)});
        }

        /// <summary>
        /// Creates the single instance on first read; later reads return it.
        /// </summary>
        public static JobTypes Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new JobTypes();
                }
                return _instance;
            }
        }

    }
}
