/*
 * Reads and writes programs on behalf of the caller's account, which is resolved from the
 * username. Save and Delete write only when the program belongs to that account; otherwise they
 * return without notice. Writes are committed through the unit of work. Get by id performs no
 * account check.
 */
using System.Collections.Generic;
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.Business.Services
{
	public class ProgramService : IProgramService
	{
		private readonly IProgramRepository _programRepository;
		private readonly IUnitOfWork _unitOfWork;
		private readonly IAccountRepository _accountRepository;

		public ProgramService(IProgramRepository programRepository, IUnitOfWork unitOfWork, IAccountRepository accountRepository)
		{
			_programRepository = programRepository;
			_unitOfWork = unitOfWork;
			_accountRepository = accountRepository;
		}
		public Program Get(int programId)
		{
			return _programRepository.GetById(programId);
		}

		public IEnumerable<Program> GetForAccount(string username)
		{
			var account = _accountRepository.GetByUserName(username);
			return _programRepository.GetForAccount(account.AccountId);
		}

		public void Save(Program program,string username)
		{
			var account = _accountRepository.GetByUserName(username);
			// A positive id means an existing program. Zero or less means a new program, whose
			// AccountId is taken from the caller.
			if (program.ProgramId > 0)
			{
				// Both the submitted AccountId and the stored row's AccountId must match the
				// caller, so no one can edit another account's program or move one into their own.
				// A missing stored row gives null through "?.", which fails the match.
				if (program.AccountId != account.AccountId || _programRepository.GetById(program.ProgramId)?.AccountId != account.AccountId)
				{
					return;
				}
				_programRepository.Update(program);
			}
			else
			{
				program.AccountId = account.AccountId;
				_programRepository.Add(program);
			}
			_unitOfWork.Commit();
		}

		public void Delete(int programId, string username)
		{
			var account = _accountRepository.GetByUserName(username);
			var program = _programRepository.GetById(programId);
			// A program owned by another account is left untouched and nothing is committed.
			if (program.AccountId != account.AccountId)
			{
				return;
			}
			_programRepository.Delete(program);
			_unitOfWork.Commit();
		}
	}
}
