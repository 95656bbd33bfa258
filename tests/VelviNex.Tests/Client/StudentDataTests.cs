/*
 * Covers SubjectDataViewModel's select, edit, save and confirm-before-delete flow, and
 * FindEnteredViewModel's matching of a job's search hits with the school's subjects, using plain
 * Moq proxies rather than ApiHost.
 */
using System.Linq;
using Moq;
using VelviNex.Client;
using VelviNex.Client.Contracts;
using VelviNex.Client.SubjectData;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using Xunit;

namespace VelviNex.Tests.Client
{
    public class StudentDataTests
    {
        [Fact]
        public void ASchoolsStudentIsEditedSavedAndDeletedOnlyOnceConfirmed()
        {
            var schools = new Mock<ISchoolProxyContract>();
            schools.Setup(p => p.GetForAccount(false)).Returns(new[] { new School { SchoolId = 8, SchoolName = "Oak" } });
            var subjects = new Mock<ISubjectDataProxyContract>();
            subjects.Setup(p => p.GetForSchool(8)).Returns(new[] { new SubjectData { SubjectInfoId = 30, LastName = "Lee" }, new SubjectData { SubjectInfoId = 31 } });
            var messages = new Mock<IMessageBoxService>();
            var viewModel = new SubjectDataViewModel(schools.Object, subjects.Object, messages.Object);

            // Selecting the school loads its subjects through GetForSchool(8).
            viewModel.SelectedSchool = viewModel.Schools.Single();
            viewModel.SelectedSubject = viewModel.Subjects.First();
            viewModel.SelectedSubject.LastName = "Park";
            viewModel.Save();
            // Confirm is not set up yet, so the loose mock returns false, the delete is declined
            // and both subjects remain.
            viewModel.Delete();
            Assert.Equal(2, viewModel.Subjects.Count);
            messages.Setup(m => m.Confirm(It.IsAny<string>(), It.IsAny<string>())).Returns(true);
            // With Confirm now true, subject 30 is deleted and removed from the list.
            viewModel.Delete();

            Assert.Equal(31, viewModel.Subjects.Single().SubjectInfoId);
            subjects.Verify(p => p.Save(It.Is<SubjectData>(s => s.SubjectInfoId == 30 && s.LastName == "Park")));
            // Times.Once shows that the declined delete never reached the proxy.
            subjects.Verify(p => p.Delete(It.Is<SubjectData>(s => s.SubjectInfoId == 30)), Times.Once);
        }

        [Fact]
        public void TheEnteredSubjectsOfAJobComeWithTheirSequences()
        {
            var search = new Mock<ISubjectSearchContract>();
            // Subject 30 has two hits, with sequences "4" and "9"; subject 31's hit has no
            // SeqValue.
            search.Setup(p => p.SearchJob(It.Is<SubjectSearchRequest>(q => q.JobId == 5 && q.SchoolId == 8))).Returns(new[]
            {
                new SubjectSearchInfo { SubjectInfoId = 30, SeqValue = "4" }, new SubjectSearchInfo { SubjectInfoId = 30, SeqValue = "9" },
                new SubjectSearchInfo { SubjectInfoId = 31 }
            });
            var subjects = new Mock<ISubjectDataProxyContract>();
            subjects.Setup(p => p.GetForSchool(8)).Returns(new[] { new SubjectData { SubjectInfoId = 30, StudentId = "S-1" }, new SubjectData { SubjectInfoId = 31 } });

            var entered = new FindEnteredViewModel(subjects.Object, search.Object).FindEntered(5, 8);

            // Only subject 30 comes back, keyed by the full record from GetForSchool, with its two
            // sequences parsed to ints; 31, which has no sequence, is left out.
            Assert.Equal("S-1", entered.Single().Key.StudentId);
            Assert.Equal(new[] { 4, 9 }, entered.Single().Value);
        }
    }
}
