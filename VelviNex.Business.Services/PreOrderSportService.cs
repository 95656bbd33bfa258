/*
 * Saves a sports pre-order in stages: it resolves the caller's account, attaches an existing
 * school or creates one, inserts the pre-order marked "Sport", then stores the selected job
 * fields, team names and coach names against the new PreOrderId. Commit runs on the shared unit of
 * work after each stage, because later stages need keys (SchoolId, PreOrderId) that the earlier
 * insert produces. Each stage's rows are committed before the next stage starts.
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
	public class PreOrderSportService : IPreOderSportService
	{
		private readonly IPreOrderRepository _preOrderRepository;
		private readonly IPreOrderJobFieldRepository _preOrderJobFieldRepository;
		private readonly IAccountRepository _accountRepository;
		private readonly ISchoolRepository _schoolRepository;
		private readonly IUnitOfWork _unitOfWork;
		private readonly IPreOrderFieldValueRepository _preOrderFieldValueRepository;

		public PreOrderSportService(IPreOrderRepository preOrderRepository, IPreOrderJobFieldRepository preOrderJobFieldRepository, IAccountRepository accountRepository, ISchoolRepository schoolRepository, IPreOrderFieldValueRepository preOrderFieldValueRepository, IUnitOfWork unitOfWork)
		{
			_accountRepository = accountRepository;
			_preOrderRepository = preOrderRepository;
			_preOrderJobFieldRepository = preOrderJobFieldRepository;
			_schoolRepository = schoolRepository;
			_preOrderFieldValueRepository = preOrderFieldValueRepository;
			_unitOfWork = unitOfWork;
		}
		/// <summary>
		/// The repository returns the sport field definitions; callers mark the ones they want with
		/// IsSelected.
		/// </summary>
		public IEnumerable<PreOrderJobField> GetFields()
		{
			return _preOrderJobFieldRepository.GetSportFields();
		}

		public void SavePreOrder(PreOrderSportsJobInfo preOrderSportsJobInfo, string userName)
		{
			try
			{
				var account = _accountRepository.GetByUserName(userName);
				var preOrder = preOrderSportsJobInfo.PreOrder;
				// This must run before the pre-order is added so that SchoolId and SchoolName are
				// set on the inserted row.
				SetSchool(account, preOrder);
				preOrder.AccountNumber = account.AccountNumber;
				preOrder.OrderType = "Sport";
				preOrder.HasDatabase = preOrder.HasDatabase;
				preOrder.GreenScreen = preOrder.GreenScreen;
				preOrder = _preOrderRepository.Add(preOrder);
				_unitOfWork.Commit();
				// Every field receives the new id, but only fields with IsSelected true are
				// inserted.
				foreach (var item in preOrderSportsJobInfo.Fields)
				{
					item.PreOrderId = preOrder.PreOrderId;
				}
				_preOrderJobFieldRepository.AddRange(preOrderSportsJobInfo.Fields.Where(f => f.IsSelected));
				_unitOfWork.Commit();

				// Teams and coaches go into the same field-value table and are told apart by
				// FieldName "Team" or "Coach".
				AddTeams(preOrder.PreOrderId, preOrderSportsJobInfo.Teams);
				AddCoaches(preOrder.PreOrderId,preOrderSportsJobInfo.Coaches);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// With no SchoolId, this creates a school owned by the account and named from the job,
		/// e.g. job "Varsity" gives "Preorder Sports Varsity", and commits at once so the new
		/// SchoolId exists. With a SchoolId it loads that school. In both cases the school's name
		/// and id are copied onto the pre-order.
		/// </summary>
		private void SetSchool(Account account, PreOrder preOrder)
		{
			School school;
			if (!preOrder.SchoolId.HasValue)
			{
				school = new School { AccountId = account.AccountId, SchoolName = "Preorder Sports " + preOrder.JobName };
				school = _schoolRepository.Add(school);
				_unitOfWork.Commit();
			}
			else
			{
				school = _schoolRepository.GetById(preOrder.SchoolId.GetValueOrDefault());
			}
			preOrder.SchoolName = school.SchoolName;
			preOrder.SchoolId = school.SchoolId;
		}

		private void AddTeams(int preOrderId, IEnumerable<string> teams)
		{
			// An empty list writes nothing and skips the commit; coaches follow the same rule
			// below.
			if (teams.Any())
			{
				var newTeams = new List<PreOrderFieldValue>();
				foreach (var team in teams)
				{
					newTeams.Add(new PreOrderFieldValue { PreOrderId = preOrderId, FieldName = "Team", FieldValue = team });
				}
				_preOrderFieldValueRepository.AddRange(newTeams);
				_unitOfWork.Commit();
			}
		}

		private void AddCoaches(int preOrderId, IEnumerable<string> coaches)
		{
			if (coaches.Any())
			{
				var newCoaches = new List<PreOrderFieldValue>();
				foreach (var coach in coaches)
				{
					newCoaches.Add(new PreOrderFieldValue { PreOrderId = preOrderId, FieldName = "Coach", FieldValue = coach });
				}
				_preOrderFieldValueRepository.AddRange(newCoaches);
				_unitOfWork.Commit();
			}
		}
	}
}
