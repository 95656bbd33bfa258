/*
 * Imports a batch of subject data through the import repository and commits it on the import unit
 * of work, a separate unit-of-work type from the one the other services use. It applies no account
 * or school check; callers supply the data as is.
 */
using System.Collections.Generic;
using VelviNex.Business.Contracts;
using Velvinex.DataAccess.Imports.Contracts;
using Velvinex.DataAccess.Imports.Core;
using VelviNex.Entities;

namespace VelviNex.Business.Services
{
    public class SchoolDatabaseService : ISchoolDatabaseService
    {
        private readonly ISchoolDatabaseImportRepository _schoolDatabaseImportRepository;
        private readonly IImportUnitOfWork _unitOfWork;
		
        public SchoolDatabaseService(ISchoolDatabaseImportRepository schoolDatabaseImportRepository,
		        IImportUnitOfWork unitOfWork)
        {
            _schoolDatabaseImportRepository = schoolDatabaseImportRepository;
			_unitOfWork = unitOfWork;
        }

        public void ImportDatabase(IEnumerable<SubjectData> schoolDatabase)
        {
			_schoolDatabaseImportRepository.Import(schoolDatabase);
			_unitOfWork.Commit();
        }
    }
}
