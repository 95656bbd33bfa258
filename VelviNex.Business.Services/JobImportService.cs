/*
 * Imports a job's orders one at a time. For each import row it stores subject data, then an order
 * linked to that subject, then the order's services. It commits after each step so the key
 * generated by one step is set before the next step uses it. The response counts the rows that
 * finished all three steps. Work stops at the first exception, and rows committed before it are
 * not rolled back here, so a failed run can leave earlier orders, and part of the failing one,
 * stored.
 */
using System.Linq;
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using VelviNex.Factory.Contracts;

namespace VelviNex.Business.Services
{
    public class JobImportService : IJobImportService
    {
        private readonly ISubjectDataRepository _subjectDataRepository;
        private readonly IOrderRepository _orderRepository;
        private readonly IOrderServiceRepository _orderServiceRepository;
        private readonly IJobFactoryService _jobFactoryService;
        private readonly IUnitOfWork _unitOfWork;


        public JobImportService(ISubjectDataRepository subjectDataRepository, IOrderRepository orderRepository,
            IOrderServiceRepository orderServiceRepositry, IJobFactoryService jobFactoryService, 
            IUnitOfWork unitOfWork)
        {
            _subjectDataRepository = subjectDataRepository;
            _orderRepository = orderRepository;
            _orderServiceRepository = orderServiceRepositry;
            _jobFactoryService = jobFactoryService;
            _unitOfWork = unitOfWork;
        }

        public ImportJobReponse ImportJob(ImportJobRequest importJobRequest)
        {
            var response = new ImportJobReponse();
            response.IsErrorMessage = false;
            response.SuccessCount = 0;
            // TotalCount is every import row and is set before the loop, so a run that stops early
            // still reports the full total.
            response.TotalCount = importJobRequest.ImportOrders.Count();
            response.ErrorCount = 0;


            foreach (var importOrder in importJobRequest.ImportOrders)
            {
                try
                { 
                    var subjectData = _subjectDataRepository.Add(_jobFactoryService.CreateSubjectData(importJobRequest.SchoolId,
                        importOrder));
                    // Committed before the order is built because the order needs
                    // subjectData.SubjectInfoId.
                    _unitOfWork.Commit();


                    var order = _orderRepository.Add(_jobFactoryService.CreateOrder(importJobRequest.JobId, importJobRequest.AccountId,
                        subjectData.SubjectInfoId, importOrder));
                    // Committed for the same reason: the order services below take order.OrderId.
                    _unitOfWork.Commit();

                    _orderServiceRepository.AddRange(_jobFactoryService.CreateOrderServices(importJobRequest.JobId, order.OrderId, importOrder));
                    _unitOfWork.Commit();

                    response.SuccessCount++; 
                }
                catch (System.Exception e)
                {
                    // On the first failure the full exception text replaces the message and the
                    // method returns. With 5 rows failing on the third, SuccessCount is 2,
                    // ErrorCount 1 and TotalCount 5.
                    response.Message = e.ToString();
                    response.IsErrorMessage = true;
                    response.ErrorCount++;
                    return response;
                }
            }
            // Reached only when no row failed, so the error count shown here is always 0.
            response.Message = string.Format("Completed.  Success count: {0}, error count {1}, total count{2}", response.SuccessCount,
                response.ErrorCount, response.TotalCount);
            return response;
        }
    }
}
