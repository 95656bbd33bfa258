/*
 * Tests the program endpoints against a mocked repository. A new program is expected to take the
 * signed-in account's id (3), whatever the request says. Updates and deletes are expected only for
 * programs whose stored AccountId is that account, and nothing is committed otherwise.
 */
using Moq;
using VelviNex.Client.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using Xunit;

namespace VelviNex.Tests.Api
{
    public class ProgramApiTests
    {
        [Fact]
        public void NewProgramIsSavedToTheAccountAndReadBackById()
        {
            using (var api = new ApiHost())
            {
                // GetForAccount is set up only for account 3, so the parameterless proxy call is
                // expected to ask for the signed-in account.
                api.Mock<IProgramRepository>().Setup(r => r.GetForAccount(3)).Returns(new[] { new Program { ProgramId = 4, ProgramNumber = "0042" } });
                api.Mock<IProgramRepository>().Setup(r => r.GetById(4)).Returns(new Program { ProgramId = 4, ProgramNumber = "0042" });
                var proxy = api.Proxy<IProgramProxyContract>();

                // The request's AccountId 9 is expected to be overwritten with 3 before Add.
                proxy.Save(new Program { ProgramNumber = "0042", AccountId = 9 });

                api.Mock<IProgramRepository>().Verify(r => r.Add(It.Is<Program>(p => p.ProgramNumber == "0042" && p.AccountId == 3)));
                api.Mock<IUnitOfWork>().Verify(u => u.Commit());
                Assert.Equal("0042", Assert.Single(proxy.GetForAccount()).ProgramNumber);
                Assert.Equal("0042", proxy.Get(4).ProgramNumber);
                // Id 5 has no setup, and the proxy is expected to yield null for it.
                Assert.Null(proxy.Get(5));
            }
        }

        [Fact]
        public void OnlyTheAccountsOwnProgramsAreUpdatedOrDeleted()
        {
            using (var api = new ApiHost())
            {
                var repository = api.Mock<IProgramRepository>();
                repository.Setup(r => r.GetById(7)).Returns(new Program { ProgramId = 7, AccountId = 9 });
                var ours = new Program { ProgramId = 8, AccountId = 3 };
                repository.Setup(r => r.GetById(8)).Returns(ours);
                var proxy = api.Proxy<IProgramProxyContract>();

                // Stored program 7 belongs to account 9. Neither AccountId in the request lets it
                // be updated, and its delete is refused too, so the checks go by the stored row
                // and no commit happens.
                proxy.Save(new Program { ProgramId = 7, AccountId = 9 });
                proxy.Save(new Program { ProgramId = 7, AccountId = 3 });
                proxy.Delete(new Program { ProgramId = 7 });
                repository.Verify(r => r.Update(It.IsAny<Program>()), Times.Never);
                repository.Verify(r => r.Delete(It.IsAny<Program>()), Times.Never);
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Never);

                // Program 8 belongs to account 3, so its update and its delete together make the
                // two commits verified below.
                proxy.Save(new Program { ProgramId = 8, AccountId = 3, ProgramDesc = "Fall" });
                proxy.Delete(new Program { ProgramId = 8 });
                repository.Verify(r => r.Update(It.Is<Program>(p => p.ProgramId == 8 && p.ProgramDesc == "Fall")));
                // Delete is expected to get the stored instance returned by GetById, not the
                // request object.
                repository.Verify(r => r.Delete(ours));
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(2));
            }
        }
    }
}
