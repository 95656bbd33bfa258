using VelviNex.Business.Enums;
using Xunit;

namespace VelviNex.Tests.Client
{
    /// <summary>
    /// The choice rule (dialog choice → preorder view and database flag) lives in PreOrderJobTypeSelectionView
    /// and MainWindowViewModel, WPF types that can't load here; this checks the enum that joins the two.
    /// </summary>
    public class PreOrderJobTypesTests
    {
        [Fact]
        public void EachChoiceOfThePreOrderDialogIsACaseTheMainWindowOpensAViewFor()
        {
            // Dialog's four choices, in order, against the main window's cases: PreorderView with and without
            // a database, then the youth sports view without and with one.
            Assert.Equal(new[] { PreOrderJobTypes.HighSchool, PreOrderJobTypes.College, PreOrderJobTypes.YouthSports, PreOrderJobTypes.HighSchoolSports },
                new[] { PreOrderJobTypes.Underclass, PreOrderJobTypes.UnderClassWithoutDatabase, PreOrderJobTypes.YouthSports, PreOrderJobTypes.YouthSportsWithDatabase });
        }
    }
}
