using System.Collections.Generic;
using VelviNex.Client;
using VelviNex.Client.JobOrder;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using Xunit;

namespace VelviNex.Tests.Client
{
    public class JobOrderTests
    {
        private static IDictionary<string, JobFieldInfo> Fields(params JobFieldInfo[] fields)
        {
            var map = new Dictionary<string, JobFieldInfo>();
            foreach (var field in fields)
                map.Add(field.FieldName, field);
            return map;
        }

        private static JobFieldInfo Retained(string name, string value = null)
        {
            return new JobFieldInfo { FieldName = name, IsActive = true, IsRetain = true, RetainValue = value };
        }

        [Fact]
        public void RetainedFieldsCarryASubjectsValuesToTheNextOnesBlankFields()
        {
            var fields = Fields(Retained("Teacher"), Retained("DateOfBirth"), Retained("Position"), Retained("Pose"), Retained("Grade"),
                                new JobFieldInfo { FieldName = "City", IsActive = true, RetainValue = "kept" },
                                new JobFieldInfo { FieldName = "Zip", IsRetain = true, RetainValue = "kept" });
            new RetainFieldsWriter().Write(ref fields, new SubjectData { Birthdate = "2010-04-01", PosPlayed = "Pitcher", Pose = 2, Grade = "5", City = "Oak" });
            Assert.Equal(new[] { null, "2010-04-01", "Pitcher", "2", "5", "kept", "kept" },
                         new[] { fields["Teacher"].RetainValue, fields["DateOfBirth"].RetainValue, fields["Position"].RetainValue, fields["Pose"].RetainValue,
                                 fields["Grade"].RetainValue, fields["City"].RetainValue, fields["Zip"].RetainValue });

            // A blank retained value (Teacher, first) skips only its own field; values already
            // entered and fields not both active and retained stay as they are.
            var next = new SubjectData { Grade = "6" };
            new RetainFieldsReader().Read(fields, ref next);
            Assert.Equal(new[] { null, "2010-04-01", "Pitcher", "6", null, null },
                         new[] { next.Teacher, next.Birthdate, next.PosPlayed, next.Grade, next.City, next.Zip });
            Assert.Equal(2, next.Pose);
        }

        [Fact]
        public void SlatesNeitherKeepNorTakeRetainedValues()
        {
            var fields = Fields(Retained("FirstName", "Ann"));
            new RetainFieldsWriter().Write(ref fields, new SubjectData { FirstName = "SLATE", LastName = "SLATE" });
            Assert.Equal("Ann", fields["FirstName"].RetainValue);

            var slate = new SubjectData { LastName = "SLATE", FirstName = "SLATE" };
            var blank = new SubjectData();
            new RetainFieldsReader().Read(fields, ref slate);
            new RetainFieldsReader().Read(fields, ref blank);
            Assert.Equal("SLATE", slate.FirstName);
            Assert.Equal("Ann", blank.FirstName);
        }

        [Fact]
        public void TheOrderModelWritesEditsIntoTheOrderItIsSavedWith()
        {
            var info = new OrderInfo { RecId = 0, OrderSeq = 4, AllowEdit = true, P1 = "A" };
            var order = new CurrentOrderModel();
            order.LoadOrder(info);
            Assert.Equal(string.Empty, order.RecId);
            Assert.False(order.HasChanges);

            order.RecId = "31";
            order.P2 = "B";
            order.Q2 = 3;
            order.CropX = 0.25m;
            Assert.True(order.HasChanges);
            Assert.Equal(new object[] { 31, "B", 3, 0.25m }, new object[] { info.RecId, info.P2, info.Q2, info.CropX });

            order.RecId = "new";
            Assert.Equal(0, info.RecId);

            // Loading the next order starts without changes.
            order.LoadOrder(new OrderInfo { RecId = 9 });
            Assert.Equal("9", order.RecId);
            Assert.False(order.HasChanges);
        }

        [Fact]
        public void SlateInsertAndCopyLastNeedAnEditableOrder()
        {
            var order = new CurrentOrderModel();
            order.LoadOrder(new OrderInfo { AllowEdit = true, OrderSeq = 1 });
            Assert.Equal(new[] { true, true, false }, new[] { order.IsSlateEnabled, order.IsInsertEnabled, order.IsCopyLastenabled });

            order.LoadOrder(new OrderInfo { AllowEdit = true, OrderSeq = 2, Slate = true });
            Assert.Equal(new[] { false, true, true }, new[] { order.IsSlateEnabled, order.IsInsertEnabled, order.IsCopyLastenabled });

            order.LoadOrder(new OrderInfo { AllowEdit = false, OrderSeq = 2 });
            Assert.Equal(new[] { false, false, false }, new[] { order.IsSlateEnabled, order.IsInsertEnabled, order.IsCopyLastenabled });
        }
    }
}
