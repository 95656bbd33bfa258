/*
 * Manages subject data records, whose ownership runs through their school: a subject belongs to an
 * account when its SchoolId points to a school with that AccountId. Delete, DeleteSchoolDatabase
 * and both Save overloads resolve the caller's account and check this link. The reads and searches
 * take a school id or a search request and check nothing. Each write call commits once on the unit
 * of work, so the list overload reaches Commit only after every subject has passed CheckAccess.
 */
using System.Collections.Generic;
using System.Linq;
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Services
{
    public class SubjectDataService : ISubjectDataService
    {
        private readonly ISubjectDataRepository _subjectDataRepository;
        private readonly IAccountRepository _accountRepository;
        private readonly ISchoolRepository _schoolRepository;
        private readonly IUnitOfWork _unitOfWork;

        public SubjectDataService(ISubjectDataRepository subjectDataRepository, IAccountRepository accountRepository,
            ISchoolRepository schoolRepository, IUnitOfWork unitOfWork)
        {
            _subjectDataRepository = subjectDataRepository;
            _accountRepository = accountRepository;
            _schoolRepository = schoolRepository;
			_unitOfWork = unitOfWork;
        }

        public void Delete(int id, string userName)
        {
            var account = _accountRepository.GetByUserName(userName);
			var subject =_subjectDataRepository.GetById(id);
			// A missing subject returns before any commit.
			if (subject == null) return;
			var school = _schoolRepository.GetById(subject.SchoolId);
            // A subject in another account's school is not deleted, but Commit still runs.
            if (school.AccountId.Equals(account.AccountId))
            {
				_subjectDataRepository.Delete(subject);
            }
	        _unitOfWork.Commit();
        }

        public void DeleteSchoolDatabase(int schoolId, string username)
        {
            var account = _accountRepository.GetByUserName(username);
            var school = _schoolRepository.GetById(schoolId);
            // Unlike Delete, a foreign school here throws AccessViolationException instead of
            // returning quietly.
            if (!school.AccountId.Equals(account.AccountId))
            {
                throw new System.AccessViolationException(
                    "Current user does not have access to delete school database.");
            }

            // Removes every subject of the school with one predicate call.
            _subjectDataRepository.Delete(e => e.SchoolId.Equals(schoolId));
	        _unitOfWork.Commit();
        }

        public SubjectData GetById(int subjectDataId, int schoolId)
        {
            var subjectData = _subjectDataRepository.GetById(subjectDataId);
            // With "?.", a missing record yields null, which never equals schoolId; null is
            // therefore returned both when the record is absent and when it belongs to another
            // school.
            if (subjectData?.SchoolId == schoolId)
            {
                return subjectData;
            }

            return null;
        }

        public IEnumerable<SubjectData> GetForSchool(int schoolId)
        {
            return _subjectDataRepository.GetMany(x => x.SchoolId == schoolId);
        }

        public IEnumerable<SubjectData> GetByLastName(string lastname, int schoolId)
        {
            // Lowercasing both sides gives a case-insensitive substring match, e.g. "mac" matches
            // "MacDonald".
            return _subjectDataRepository.GetMany( x => x.SchoolId == schoolId && x.LastName.ToLower().Contains(lastname.ToLower()));
        }

        public IEnumerable<SubjectSearchInfo> SearchJob(SubjectSearchRequest searchRequest)
        {
            return _subjectDataRepository.SearchJob(searchRequest);
        }

        public IEnumerable<SubjectSearchInfo> SearchSchool(SubjectSearchRequest searchRequest)
        {
            return _subjectDataRepository.SeachSchool(searchRequest);
        }

        public SubjectData Save(SubjectData subjectData, string username)
        {
            CheckAccess(subjectData, _accountRepository.GetByUserName(username));
            var subject = subjectData;
            // A SubjectInfoId above zero means update. Otherwise the subject is inserted and the
            // entity the repository returns is handed back.
            if (subjectData.SubjectInfoId > 0)
            {
                _subjectDataRepository.Update(subjectData);
            }
            else
            {
                subject = _subjectDataRepository.Add(subjectData);
            }
	        _unitOfWork.Commit();
            return subject;
        }

        public void Save(List<SubjectData> subjects, string username)
        {
	        var account = _accountRepository.GetByUserName(username);
	        // A failing check throws part way through the loop, before Commit is reached.
	        foreach (var subject in subjects)
	        {
		        CheckAccess(subject, account);
		        if (subject.SubjectInfoId > 0)
		        {
			        _subjectDataRepository.Update(subject);
		        }
		        else
		        {
			        _subjectDataRepository.Add(subject);
		        }
			}
	        _unitOfWork.Commit();
        }

        /// <summary>
        /// Throws unless the subject's school, and for an existing subject its stored school, belong
        /// to the account.
        /// </summary>
        private void CheckAccess(SubjectData subject, Account account)
        {
            // A new subject is checked against its own school twice. An existing subject that is
            // missing from the store throws. Example: for account 7, a stored subject in school 3
            // (owned by 7) submitted with SchoolId 9 (owned by 8) fails the second check and
            // throws.
            var stored = subject.SubjectInfoId > 0 ? _subjectDataRepository.GetById(subject.SubjectInfoId) : subject;
            if (stored == null || _schoolRepository.GetById(stored.SchoolId)?.AccountId != account.AccountId
                || _schoolRepository.GetById(subject.SchoolId)?.AccountId != account.AccountId)
            {
                throw new System.AccessViolationException("Current user does not have access to save subject data.");
            }
        }
        
    }

}
