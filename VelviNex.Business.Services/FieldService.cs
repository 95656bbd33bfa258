/*
 * Returns the fields from the field repository's GetAll call as they come, adding no filtering,
 * ordering or caching of its own.
 */
using System.Collections.Generic;
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;

namespace VelviNex.Business.Services
{
    public class FieldService : IFieldService
    {
        private IFieldRepository _fieldRepository;

        public FieldService(IFieldRepository fieldRepository)
        {
            _fieldRepository = fieldRepository;
        }

        public IEnumerable<Field> GetAll()
        {
            return _fieldRepository.GetAll();
        }
    }
}
