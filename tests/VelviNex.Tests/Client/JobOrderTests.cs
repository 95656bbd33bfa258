/*
 * Covers job order entry on the client: RetainFieldsWriter and RetainFieldsReader carrying values
 * from one subject to the next, the button states of CurrentOrderModel, the text box switch of
 * OrderServiceModel, and filter navigation in JobOrderViewModel against repositories mocked behind
 * ApiHost. The writer and reader share a field map keyed by field name, which Fields and Retained
 * build.
 */
using System.Collections.Generic;
using Moq;
using VelviNex.Client;
using VelviNex.Client.Contracts;
using VelviNex.Client.JobOrder;
using VelviNex.Core.Common.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using VelviNex.Tests.Api;
using Xunit;

namespace VelviNex.Tests.Client
{
    public class JobOrderTests
    {
        private static IDictionary<string, JobFieldInfo> Fields(params JobFieldInfo[] fields)
        {
            // Dictionary.Add throws on a duplicate FieldName, so each call must list distinct
            // names.
            var map = new Dictionary<string, JobFieldInfo>();
            foreach (var field in fields)
                map.Add(field.FieldName, field);
            return map;
        }

        private static JobFieldInfo Retained(string name, string value = null)
        {
            // Both active and retained, the only combination the tests expect to be carried over.
            return new JobFieldInfo { FieldName = name, IsActive = true, IsRetain = true, RetainValue = value };
        }

        [Fact]
        public void RetainedFieldsCarryASubjectsValuesToTheNextOnesBlankFields()
        {
            // City is active but not retained, and Zip is retained but not active; the asserts
            // expect both to keep "kept" through the writer and to pass nothing to the reader.
            var fields = Fields(Retained("Teacher"), Retained("DateOfBirth"), Retained("Position"), Retained("Pose"), Retained("Grade"),
                                new JobFieldInfo { FieldName = "City", IsActive = true, RetainValue = "kept" },
                                new JobFieldInfo { FieldName = "Zip", IsRetain = true, RetainValue = "kept" });
            // Per the asserts, DateOfBirth and Position take the subject's Birthdate and
            // PosPlayed, the int Pose 2 is stored as the string "2", and Teacher stays null
            // because the subject has none.
            new RetainFieldsWriter().Write(ref fields, new SubjectData { Birthdate = "2010-04-01", PosPlayed = "Pitcher", Pose = 2, Grade = "5", City = "Oak" });
            Assert.Equal(new[] { null, "2010-04-01", "Pitcher", "2", "5", "kept", "kept" },
                         new[] { fields["Teacher"].RetainValue, fields["DateOfBirth"].RetainValue, fields["Position"].RetainValue, fields["Pose"].RetainValue,
                                 fields["Grade"].RetainValue, fields["City"].RetainValue, fields["Zip"].RetainValue });

            // A blank retained value (Teacher, first) skips only its own field; values already
            // entered and fields not both active and retained stay as they are.
            var next = new SubjectData { Grade = "6" };
            // next already has Grade "6", so that value must survive, while the empty fields take
            // the retained values, with Pose parsed back to the int 2.
            new RetainFieldsReader().Read(fields, ref next);
            Assert.Equal(new[] { null, "2010-04-01", "Pitcher", "6", null, null },
                         new[] { next.Teacher, next.Birthdate, next.PosPlayed, next.Grade, next.City, next.Zip });
            Assert.Equal(2, next.Pose);
        }

        [Fact]
        public void SlatesNeitherKeepNorTakeRetainedValues()
        {
            var fields = Fields(Retained("FirstName", "Ann"));
            // A subject whose first and last names are both SLATE must not overwrite the retained
            // "Ann".
            new RetainFieldsWriter().Write(ref fields, new SubjectData { FirstName = "SLATE", LastName = "SLATE" });
            Assert.Equal("Ann", fields["FirstName"].RetainValue);

            var slate = new SubjectData { LastName = "SLATE", FirstName = "SLATE" };
            var blank = new SubjectData();
            // The slate keeps its own FirstName while the blank subject receives "Ann", so the
            // reader also skips slates.
            new RetainFieldsReader().Read(fields, ref slate);
            new RetainFieldsReader().Read(fields, ref blank);
            Assert.Equal("SLATE", slate.FirstName);
            Assert.Equal("Ann", blank.FirstName);
        }

        [Fact]
        public void SlateInsertAndCopyLastNeedAnEditableOrder()
        {
            var order = new CurrentOrderModel();
            // Sequence 1 on an editable order: slate and insert are on and copy-last is off;
            // sequence 2 turns copy-last on.
            order.LoadOrder(new OrderInfo { AllowEdit = true, OrderSeq = 1 });
            Assert.Equal(new[] { true, true, false }, new[] { order.IsSlateEnabled, order.IsInsertEnabled, order.IsCopyLastenabled });

            // An order already marked as a slate turns the slate button off.
            order.LoadOrder(new OrderInfo { AllowEdit = true, OrderSeq = 2, Slate = true });
            Assert.Equal(new[] { false, true, true }, new[] { order.IsSlateEnabled, order.IsInsertEnabled, order.IsCopyLastenabled });

            // Without AllowEdit all three buttons are off, whatever the sequence.
            order.LoadOrder(new OrderInfo { AllowEdit = false, OrderSeq = 2 });
            Assert.Equal(new[] { false, false, false }, new[] { order.IsSlateEnabled, order.IsInsertEnabled, order.IsCopyLastenabled });
        }

        [Fact]
        public void AServicesTextBoxIsEnabledWhileItsBoxIsChecked()
        {
            var blank = new OrderServiceModel(new JobOrderServiceInfo { ServiceId = 1004 }, true);
            var loaded = new OrderServiceModel(new JobOrderServiceInfo { ServiceId = 1005, ServiceValueText = "Blue" }, true);
            var shown = new List<string>();
            // Only EnableTextInput notifications are recorded, with the service id and new value;
            // handlers are attached after construction, so the list has no entries from the
            // constructors.
            foreach (var service in new[] { blank, loaded })
                service.PropertyChanged += (s, e) => { if (e.PropertyName == "EnableTextInput") shown.Add($"{((OrderServiceModel)s).ServiceId} {((OrderServiceModel)s).EnableTextInput}"); };

            blank.IsSelected = true;
            blank.IsSelected = false;
            // Unchecking the loaded service raises a False notification, so it counted as selected
            // when it was built.
            loaded.IsSelected = false;
            Assert.Equal(new[] { "1004 True", "1004 False", "1005 False" }, shown);
        }

        [Fact]
        public void AFilterStartsOnAnImageWithNoSubjectAndItsEndKeepsTheOrderOnScreen()
        {
            using (var api = new ApiHost())
            {
                api.Mock<IJobRepository>().Setup(r => r.GetJobInfoById(5)).Returns(new JobInfo { JobId = 5, SchoolId = 9, JobTypeId = 2 });
                api.Mock<IJobTypeRepository>().Setup(r => r.GetById(2)).Returns(new JobType { JobTypeDesc = "Underclass" });
                var orders = api.Mock<IOrderRepository>();
                // The unfiltered load (filter 0) of sequence 1 returns order 39, whose RecId 12
                // points at the subject mocked below.
                orders.Setup(r => r.GetByJobOrderSeq(5, 1, 0, 1)).Returns(new OrderInfo { OrderId = 39, JobId = 5, OrderSeq = 1, RecId = 12, JobImageCount = 3 });
                // Filter 5: an image with a package and no subject; once it is fixed, none is left.
                orders.SetupSequence(r => r.GetByJobOrderSeq(5, 1, 5, 1))
                    .Returns(new OrderInfo { OrderId = 40, JobId = 5, OrderSeq = 2, FilterSeq = 1, Filter = 5, P1 = "A", JobImageCount = 3, AllowEdit = true })
                    .Returns((OrderInfo)null);
                api.Mock<ISubjectDataRepository>().Setup(r => r.GetById(12)).Returns(new SubjectData { SubjectInfoId = 12, SchoolId = 9 });
                // CurrentJobFields.Fields is static, so it is set to an empty map here to keep
                // retained values from another test out of this view model.
                CurrentJobFields.Fields = new Dictionary<string, JobFieldInfo>();
                var viewModel = new JobOrderViewModel(api.Proxy<IJobOrderProxy>(), api.Proxy<IOrderProxyContract>(), api.Proxy<ISubjectDataProxyContract>(),
                    api.Proxy<IOrderImageProxyContract>(), new RetainFieldsReader(), new RetainFieldsWriter(), Mock.Of<IMessageBoxService>(),
                    api.Proxy<IBarCodeImportProxyContract>(), api.Proxy<IJobOpenProxy>(), Mock.Of<ILogger>());
                // Initialize then BindData opens job 5 at sequence 1, loading order 39 before the
                // filter is applied.
                viewModel.Initialize(5, 1);
                viewModel.BindData();

                // Filter 5's first match is order 40, which has package A and no subject, so RecId
                // shows as "".
                viewModel.OnFilter(5);
                Assert.Equal(new object[] { 40, "A", "" }, new object[] { viewModel.CurrentOrder.OrderId, viewModel.CurrentOrder.P1, viewModel.CurrentOrder.RecId });

                // ">" past the last match: the message, and the walk goes on from the order shown.
                viewModel.Initialize(viewModel.CurrentJobId, viewModel.GetNextSeq(1));
                Assert.Equal("There are no more matches for this filter.", viewModel.StatusMessage);
                // The order stays on screen after the failed step, so it can still be edited and
                // saved.
                viewModel.CurrentOrder.P1 = "B";
                viewModel.OnSaveCommand(null);
                orders.Verify(r => r.Update(It.Is<Order>(o => o.OrderId == 40 && o.P1 == "B")));
                // After the save, GetNextSeq(1) still gives 1, so the step that found no match
                // moved nothing.
                Assert.Equal(1, viewModel.GetNextSeq(1));
            }
        }
    }
}
