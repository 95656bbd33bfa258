/*
 * Reads and writes school field rows for a school. Each write is committed on the unit of work
 * before returning, and no account check is made.
 */
using System.Collections.Generic;
using System.Linq;
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.Business.Services
{
    public class SchoolFieldService : ISchoolFieldService
    {
        private ISchoolFieldRepository _schoolFieldRepository;
        private IUnitOfWork _unitOfWork;

        public SchoolFieldService(ISchoolFieldRepository schoolFieldRepository, IUnitOfWork unitOfWork)
        {
            _schoolFieldRepository = schoolFieldRepository;
            _unitOfWork = unitOfWork;
        }

        public void Delete(SchoolField value)
        {
            _schoolFieldRepository.Delete(value.SchoolFieldId);
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Filters on SchoolId and materialises the result, so the caller receives an independent
        /// list.
        /// </summary>
        public List<SchoolField> GetBySchoolId(int id)
        {
            return _schoolFieldRepository.GetMany(sf => sf.SchoolId == id).ToList();
        }

        public List<SchoolField> Save(List<SchoolField> values)
        {
            _schoolFieldRepository.AddRange(values);
            _unitOfWork.Commit();
            // Returns the same list instance it was given.
            return values;
        }
	    public SchoolField Save(SchoolField value)
	    {
		    // An id of 0 marks a new row, which is added and replaced by the entity the repository
		    // returns; any other id is treated as an existing row and updated.
		    if (value.SchoolFieldId == 0)
		    {
			    value =_schoolFieldRepository.Add(value);
		    }
		    else
		    {
				_schoolFieldRepository.Update(value);
		    }
		    _unitOfWork.Commit();
		    return value;
	    }
    }
}
