/*
 * Manages schools on behalf of the caller's account, resolved from the username. Delete and Save
 * change a school only when its AccountId matches the caller; otherwise they return without
 * notice. New schools are assigned to the caller. Save commits through the unit of work, while
 * Delete passes the school id to the repository's DeleteSchool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.Business.Services
{
	public class SchoolService : ISchoolService
	{
		private readonly ISchoolRepository _schoolRepository;
		private readonly IAccountRepository _accountRepository;
		private readonly ISubjectDataRepository _subjectDataRepository;
		private readonly ISchoolFieldRepository _schoolFieldRepository;
		private readonly IUnitOfWork _unitOfWork;

		public SchoolService(ISchoolRepository schoolRepository, IAccountRepository accountRepository, ISubjectDataRepository subjectDataRepository, ISchoolFieldRepository schoolFieldRepository, IUnitOfWork unitOfWork)
		{
			_schoolRepository = schoolRepository;
			_accountRepository = accountRepository;
			_subjectDataRepository = subjectDataRepository;
			_schoolFieldRepository = schoolFieldRepository;
			_unitOfWork = unitOfWork;
		}

		public void Delete(int schoolId, string username)
		{
			var school = _schoolRepository.GetById(schoolId);
			var account = _accountRepository.GetByUserName(username);
			// A school of another account is left untouched without any error.
			if (school.AccountId != account.AccountId)
			{
				return;
			}
			_schoolRepository.DeleteSchool(schoolId);
		}

		/// <summary>
		/// With the filter on, this returns the schools from GetSchoolByPreOrderStatus called with
		/// false; otherwise it returns every school of the account as a materialised list.
		/// </summary>
		public IEnumerable<School> GetForAccount(string userName, bool isPreOrderFilterEnabled=false)
		{
			var account = _accountRepository.GetByUserName(userName);
			if (isPreOrderFilterEnabled)
			{
				return _schoolRepository.GetSchoolByPreOrderStatus(account.AccountId,false);
			}
			return _schoolRepository.GetMany(s => s.AccountId == account.AccountId).ToList();
		}
		public School GetById(int schoolId)
		{
			return _schoolRepository.GetById(schoolId);
		}

		public void Save(School school, string username)
		{
			var account = _accountRepository.GetByUserName(username);
			if (school.SchoolId > 0)
			{
				// Both the submitted AccountId and the stored AccountId must be the caller's. This
				// blocks editing a foreign school and reassigning one to oneself. A missing stored
				// school gives null, which fails the match.
				if (school.AccountId != account.AccountId || _schoolRepository.GetById(school.SchoolId)?.AccountId != account.AccountId)
				{
					return;
				}
				// StatusChangedDate is reset to UTC now on every update, whatever fields changed.
				school.StatusChangedDate = DateTime.UtcNow;
				_schoolRepository.Update(school);
			}
			else
			{
				school.AccountId = account.AccountId;
				_schoolRepository.Add(school);
				
			}
			_unitOfWork.Commit();
		}
	}
}
