/*
 * Loads and saves the order a data-entry user is working on within a job. GetOrder gathers the
 * job, its type, the order picked by sequence and filter, and that order's subject data, services
 * and image previews into one JobOrderInfo. For manual data-entry jobs it also creates and links a
 * subject data row when the order has none. SaveOrder writes the order, its subject data and its
 * service values back, then commits once. SlateOrder and CopyLast hand the work to the order
 * repository, and only CopyLast commits afterwards.
 */
using System;
using System.Data;
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Services
{
    public class JobOrderService : IJobOrderService
    {
        private readonly IJobRepository _jobRepository;
        private readonly IOrderRepository _orderRepository;
        private readonly ISubjectDataRepository _subjectDataRepository;
        private readonly IOrderServiceRepository _orderServiceRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IJobTypeRepository _jobTypeRepository;

        public JobOrderService(IJobRepository jobRepository, IOrderRepository orderRepository, 
                               ISubjectDataRepository subjectDataRepository, IOrderServiceRepository orderServiceRepository,
                               IJobTypeRepository jobTypeRepository, IUnitOfWork unitOfWork)
        {
            _jobRepository = jobRepository;
            _orderRepository = orderRepository;
            _subjectDataRepository = subjectDataRepository;
            _orderServiceRepository = orderServiceRepository;
            _jobTypeRepository = jobTypeRepository;
            _unitOfWork = unitOfWork;
        }

        public JobOrderInfo GetOrder(int jobId, int? orderSeq, int filter, int filterSet)
        {

            var job = _jobRepository.GetJobInfoById(jobId);
            // A missing job raises an exception, while a missing order is reported through
            // Message.
            if (job is null)
                throw new DataException(
                    string.Format("Cannot find the job '{0}'", jobId));

            _orderRepository.UpdateWithPreOrder(job.JobId, job.SchoolId, false);

            var orderType = _jobTypeRepository.GetById(job.JobTypeId);

            var currentOrder = new JobOrderInfo
                               {
                                   CurrentOrder = _orderRepository.GetByJobOrderSeq(jobId, orderSeq, filter, filterSet),
                                   JobName = job.JobName,
                                    ProgramNumber = job.ProgramNumber,
                                   JobId = job.JobId,
                                   SchoolId = job.SchoolId,
                                   JobType = orderType.JobTypeDesc,
                                   IsManualDataEntry = job.DataEntry
                               };

            

            // With a filter set, an empty result means the filter ran out of matches; with filter
            // 0, no order exists at that sequence.
            if (currentOrder.CurrentOrder is null)
            {
                if (filter > 0)
                    currentOrder.Message = "There are no more matches for this filter.";
                else
                    currentOrder.Message = "No order found for the current job and sequence";
            }
            else
            {
                currentOrder.RecordCount = currentOrder.CurrentOrder.JobRecordCount;
                currentOrder.ImageCount = currentOrder.CurrentOrder.JobImageCount;
                currentOrder.CurrentSubjectData = _subjectDataRepository.GetById(currentOrder.CurrentOrder.RecId);
                currentOrder.CurrentOrderServices = _orderRepository.GetOrderServices(currentOrder.JobId, currentOrder.CurrentOrder.OrderId);
                // A null orderSeq is sent to the previews call as 1, while the order lookup above
                // receives the null itself.
                currentOrder.ImagePreviews = _orderRepository.GetImagePreviews(currentOrder.CurrentOrder.JobId, orderSeq ?? 1, filter, filterSet);

                // When the order has no subject data, a blank one for the job's school is
                // returned. It is stored only for manual data-entry jobs; otherwise it stays
                // unsaved and has no key.
                if (currentOrder.CurrentSubjectData is null)
                {
                    var subjectData = new SubjectData() {SchoolId = job.SchoolId};
                    if (job.DataEntry)
                    {
                        subjectData.SchoolId = job.SchoolId;
                        // Committed first so SubjectInfoId is set before it is written onto the
                        // order.
                        subjectData = _subjectDataRepository.Add(subjectData);
                        _unitOfWork.Commit();
                        // The info object is read-only, so the stored order is linked as well.
                        currentOrder.CurrentOrder.RecId = subjectData.SubjectInfoId;
                        _orderRepository.GetById(currentOrder.CurrentOrder.OrderId).RecId = subjectData.SubjectInfoId;
                        _unitOfWork.Commit();
                    }

                    currentOrder.CurrentSubjectData = subjectData;
                }               
            }
            // Runs on every path that reaches it, including the path where no order was found.
            _unitOfWork.Commit();
            return currentOrder;
        }


        public void SaveOrder(JobOrderInfo jobOrderInfo)
        {
            try
            {
                // With no order, nothing is saved (no subject data and no services either) and no
                // error is raised.
                if (jobOrderInfo.CurrentOrder is null) return; 
                // Writes a new Order built from the info's values, so only the fields MapOrderInfo
                // copies are carried over.
                _orderRepository.Update(MapOrderInfo(jobOrderInfo.CurrentOrder));

                // Subject data is updated only when it already has a key, so a blank unsaved one
                // from GetOrder is skipped here.
                if (!(jobOrderInfo.CurrentSubjectData is null))

                    if (jobOrderInfo.CurrentSubjectData.SubjectInfoId > 0)
                        _subjectDataRepository.Update(jobOrderInfo.CurrentSubjectData);

                if (!(jobOrderInfo.CurrentOrderServices is null))

                foreach (var s in jobOrderInfo.CurrentOrderServices)
                {
                    // A service with an id overwrites the stored text, even with blank text; one
                    // without an id is added only when its text is not blank.
                    if (s.JobOrderServicesId.HasValue)
                    {
                        var originalNullTableValue = _orderServiceRepository.GetById(s.JobOrderServicesId.Value);
                        originalNullTableValue.ServiceValueText = s.ServiceValueText;
                        _orderServiceRepository.Update(originalNullTableValue);
                        continue;
                    }

                        if (string.IsNullOrWhiteSpace(s.ServiceValueText)) continue;

                    // the service value is null so create a new one 

                    var orderService = new Entities.OrderService

                    {
                        JobId = jobOrderInfo.JobId,
                        OrderId = jobOrderInfo.CurrentOrder.OrderId,
                        ServiceId = s.ServiceId,
                        ServiceValueText = s.ServiceValueText

                    };
                    _orderServiceRepository.Add(orderService);

                }
                
                // One commit covers the order, the subject data and all services.
                _unitOfWork.Commit();
            }
            catch (System.Exception e)
            {
                // Any failure is rethrown as a plain Exception that keeps only the original
                // message.
                throw new Exception("There was a problem while trying to save the current job order.  Error:  "+e.Message);
            }
        }

        public void SlateOrder(int jobId, int orderId, int schoolId)
        {
            // Does not commit through the unit of work, unlike CopyLast.
            _orderRepository.Slate(jobId, orderId, schoolId);         
        }

        public JobOrderInfo FilterBy(int jobId, int? orderId, string filterby)
        {
            throw new NotImplementedException();
        }

        public void CopyLast(int jobId, int orderId, int seq)
        {
            try
            {
                // Passes the sequence one lower: for seq 5 the repository receives 4.
                _orderRepository.CopyLast(jobId, orderId, seq - 1);
                _unitOfWork.Commit();
            }
            catch (Exception e)
            {
                // Rethrows as a plain Exception, keeping only the message.
                throw new Exception(e.Message);                
            }
        }

        /// <summary>
        /// Copies field by field into a new Order. OrderSeq becomes Sequence, and any Order field
        /// not listed keeps its default.
        /// </summary>
        private static Order MapOrderInfo(OrderInfo orderInfo)
        {

            return new Order
            {
                OrderId = orderInfo.OrderId,
                JobId = orderInfo.JobId,
                RecId = orderInfo.RecId,
                Sequence = orderInfo.OrderSeq,
                Roll = orderInfo.Roll,
                Frame = orderInfo.Frame,
                Q1 = orderInfo.Q1,
                P1 = orderInfo.P1,
                Q2 = orderInfo.Q2,
                P2 = orderInfo.P2,
                Q3 = orderInfo.Q3,
                P3 = orderInfo.P3,
                Q4 = orderInfo.Q4,
                P4 = orderInfo.P4,
                Q5 = orderInfo.Q5,
                P5 = orderInfo.P5,
                Q6 = orderInfo.Q6,
                P6 = orderInfo.P6,
                Q7 = orderInfo.Q7,
                P7 = orderInfo.P7,
                Q8 = orderInfo.Q8,
                P8 = orderInfo.P8,
                Q9 = orderInfo.Q9,
                P9 = orderInfo.P9,
                Q10 = orderInfo.Q10,
                P10 = orderInfo.P10,
                ImageName = orderInfo.ImageName,
                CropX = orderInfo.CropX,
                CropY = orderInfo.CropY,
                CropW = orderInfo.CropW,
                CropH = orderInfo.CropH,
                Rotation = orderInfo.Rotation,
                Slate = orderInfo.Slate,
                AccountId = orderInfo.AccountId
            };
        }
    }
}
