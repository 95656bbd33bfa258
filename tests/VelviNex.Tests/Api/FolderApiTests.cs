/*
 * Drives the folder API through the client proxy. It checks that a job's folders are listed only
 * for the signed-in account and that new folders get that account. It also checks that the
 * account's own folders are updated, with one commit for each accepted save, and that folders
 * stored under another account are neither updated nor committed.
 */
using System.Linq;
using Moq;
using VelviNex.Client.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using Xunit;

namespace VelviNex.Tests.Api
{
    public class FolderApiTests
    {
        [Fact]
        public void TheAccountsFoldersOfAJobAreListedCreatedAndUpdated()
        {
            using (var api = new ApiHost())
            {
                var folders = api.Mock<IFolderRepository>();
                // Only folder 1 is both on job 5 and owned by account 3, so it is the single
                // folder listed.
                folders.HasRows(new Folder { FolderId = 1, JobId = 5, AccountId = 3, FolderPath = @"C:\a" },
                    new Folder { FolderId = 2, JobId = 5, AccountId = 4 }, new Folder { FolderId = 3, JobId = 6, AccountId = 3 });
                folders.Setup(r => r.GetById(1)).Returns(new Folder { FolderId = 1, AccountId = 3 });
                // The callback plays the database assigning a key. The assert below shows the new
                // id comes back into the caller's object.
                folders.Setup(r => r.Add(It.IsAny<Folder>())).Callback<Folder>(f => f.FolderId = 42);
                var proxy = api.Proxy<IFolderProxyContract>();

                Assert.Equal(@"C:\a", proxy.GetForJob(5).Single().FolderPath);
                var created = new Folder { JobId = 5, FolderPath = @"C:\b" };
                proxy.Save(created);
                Assert.Equal(42, created.FolderId);
                // A nonzero id goes to Update rather than Add, and GetById(1) supplies the stored
                // owner, account 3.
                proxy.Save(new Folder { FolderId = 1, JobId = 5, AccountId = 3, IsImported = true });

                folders.Verify(r => r.Add(It.Is<Folder>(f => f.FolderPath == @"C:\b" && f.AccountId == 3)));
                folders.Verify(r => r.Update(It.Is<Folder>(f => f.FolderId == 1 && f.IsImported)));
                // Two accepted saves, the insert and the update, give two commits.
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(2));
            }
        }

        [Fact]
        public void AnotherAccountsFolderIsNotSaved()
        {
            using (var api = new ApiHost())
            {
                api.Mock<IFolderRepository>().Setup(r => r.GetById(2)).Returns(new Folder { FolderId = 2, AccountId = 4 });
                api.Proxy<IFolderProxyContract>().Save(new Folder { FolderId = 2, JobId = 5, AccountId = 4, IsImported = true });
                // This save is refused as well, so the AccountId sent by the caller does not on
                // its own permit the save of folder 2, which is stored under account 4.
                api.Proxy<IFolderProxyContract>().Save(new Folder { FolderId = 2, JobId = 5, AccountId = 3, IsImported = true });

                api.Mock<IFolderRepository>().Verify(r => r.Update(It.IsAny<Folder>()), Times.Never);
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Never);
            }
        }
    }
}
