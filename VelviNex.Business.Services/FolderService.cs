using System.Collections.Generic;
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using System.Linq;

namespace VelviNex.Business.Services
{
    /// <summary>
    /// Folders are scoped per account, so every call first resolves the account from the user name.
    /// </summary>
    public class FolderService : IFolderService
    {
        private readonly IFolderRepository _folderRepository;
        private readonly IAccountRepository _accountRepository;
        private readonly IUnitOfWork _unitOfWork;

        public FolderService(IFolderRepository folderRepository, IAccountRepository accountRepository, IUnitOfWork unitOfWork)
        {
            _folderRepository = folderRepository;
            _accountRepository = accountRepository;
            _unitOfWork = unitOfWork;
        }

        public List<Folder> GetByJob(int jobid, string username)
        {
            // An unknown user name yields whatever the repository returns for no match; no null
            // check is made before reading AccountId.
            var account = _accountRepository.GetByUserName(username);
            return _folderRepository.GetMany(f => f.AccountId == account.AccountId && f.JobId == jobid).ToList();
        }

        public void Save(Folder toSave, string username)
        {
            var account = _accountRepository.GetByUserName(username);
            // A FolderId above zero means an existing row; zero or negative means a new folder
            // owned by the caller.
            if (toSave.FolderId > 0)
            {
                // Returning here skips the commit, so the edit is silently dropped and the caller
                // is not told. The stored row decides who owns the folder.
                if (toSave.AccountId != account.AccountId || _folderRepository.GetById(toSave.FolderId)?.AccountId != account.AccountId) return; // can not save a folder you did not create
                _folderRepository.Update(toSave);
            }
            else
            {
                toSave.AccountId = account.AccountId;
                _folderRepository.Add(toSave);
            }
            _unitOfWork.Commit();
        }
    }
}
