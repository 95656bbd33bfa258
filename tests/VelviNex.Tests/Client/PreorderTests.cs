/*
 * Checks that PreOrderJobFieldModel flags HasChanges only when IsSelected moves away from the
 * wrapped field's value, and that the new value is written through to that PreOrderJobField.
 */
using VelviNex.Client.Preorder;
using VelviNex.Entities;
using Xunit;

namespace VelviNex.Tests.Client
{
    public class PreorderTests
    {
        [Fact]
        public void ASportsPreorderFieldTickedOnScreenHasChanges()
        {
            var field = new PreOrderJobField { DisplayName = "Team", IsSelected = false };
            var fieldModel = new PreOrderJobFieldModel(field);

            // Setting the value the field already holds leaves HasChanges false.
            fieldModel.IsSelected = false;
            Assert.False(fieldModel.HasChanges);

            fieldModel.IsSelected = true;
            Assert.True(fieldModel.HasChanges);
            Assert.True(field.IsSelected);
        }
    }
}
