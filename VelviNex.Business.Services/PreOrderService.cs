/*
 * Pre-orders are scoped to an account by comparing account numbers. Get, Save and
 * IsDuplicatePassword resolve the caller's account from the username and compare its AccountNumber
 * with the pre-order's own AccountNumber. Save stamps the caller's number onto the new row and
 * then adds and commits it through the shared unit of work. GetByPassword takes no username and
 * instead keeps pre-orders whose account number equals that of the account owning their school.
 */
using System.Collections.Generic;
using System.Linq;
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.Business.Services
{
	public class PreOrderService:IPreOrderService
	{
		private IPreOrderRepository _preOrderRepository;
		private IAccountRepository _accountRepository;
		private IUnitOfWork _unitOfWork;
		private ISchoolRepository _schoolRepository;

		public PreOrderService(IPreOrderRepository preOrderRepository, IAccountRepository accountRepository, IUnitOfWork unitOfWork, ISchoolRepository schoolRepository)
		{
			_preOrderRepository = preOrderRepository;
			_accountRepository = accountRepository;
			_unitOfWork = unitOfWork;
			_schoolRepository = schoolRepository;
		}

		/// <summary>
		/// Returns null both when no pre-order has the id and when it belongs to another account,
		/// so callers cannot tell these cases apart.
		/// </summary>
		public PreOrder Get(int id, string username)
		{
			var account = _accountRepository.GetByUserName(username);
			var preOrder = _preOrderRepository.GetById(id);
			if (preOrder == null || preOrder.AccountNumber != account.AccountNumber)
			{
				return null;
			}
			return preOrder;
		}

		public void Save(PreOrder value, string username)
		{
			var account = _accountRepository.GetByUserName(username);
			// The account number always comes from the caller, replacing whatever the input
			// carried.
			value.AccountNumber = account.AccountNumber;
			value = _preOrderRepository.Add(value);
			_unitOfWork.Commit();
		}

		/// <summary>
		/// True only when a pre-order with this password already exists under the caller's own
		/// account; the account lookup is skipped when no pre-order has the password.
		/// </summary>
		public bool IsDuplicatePassword(string password, string username)
		{
			var preOrders = _preOrderRepository.GetByPassword(password);
			if (preOrders.Any())
			{
				var account = _accountRepository.GetByUserName(username);
				foreach (var preOrder in preOrders)
				{
					if (preOrder.AccountNumber == account.AccountNumber)
					{
						return true;
					}
				}
			}
			return false;
		}
		public IEnumerable<PreOrder> GetByPassword(string pw,string studioId)
		{
			//----- Get all preoders with the target password
			var allPreOrders = _preOrderRepository.GetByPassword(pw);
			var listPreOrders = new List<PreOrder>();

			//-----Get the school's account for each preOrder
			foreach (var preOrder in allPreOrders)
			{
				// The explicit cast needs SchoolId to have a value; each pre-order costs two
				// lookups, first its school and then that school's account.
				var school = _schoolRepository.GetById((long)preOrder.SchoolId);
				var schoolAccount = _accountRepository.GetById(school.AccountId);
				
				
				//-----Add that preOrder if the school's account matches the preOrder's account
				if (schoolAccount.AccountNumber==preOrder.AccountNumber)
				{
					listPreOrders.Add(preOrder);
				}
				
			}

			return listPreOrders;

		}
	}

}
