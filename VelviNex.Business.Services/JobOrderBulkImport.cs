/*
 * Imports a job's orders in three bulk phases that share state held on the instance. First,
 * subject data is built for each import row and bulk imported. Next, the job's existing orders are
 * paired with the rows by position and updated. Last, order services are built against those
 * orders and bulk imported. Each phase catches its own exception and records it in the shared
 * response, and each later phase is skipped once an error is counted. The lists and response are
 * created in the constructor and never reset, so a second BulkImport on the same instance appends
 * to them and keeps earlier counts and messages.
 */
using VelviNex.Business.Contracts;
using Velvinex.DataAccess.Imports.Contracts;
using Velvinex.DataAccess.Imports.Core;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using VelviNex.Factory.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace VelviNex.Business.Services
{
   

    public class JobOrderBulkImport : IJobOrderBulkImportService
    {
        
        private readonly ISubjectDataImportRepository _subjectDataImportRepository;
        private readonly IOrderImportRepository _orderImportRepository;
        private readonly IOrderServicesImportRepositry _orderServiceImportRespository;
        private readonly IImportUnitOfWork _unitOfWork;
        private readonly IJobFactoryService _jobFactoryService;
        private readonly IOrderRepository _orderRepository;

        /// <summary>
        /// Filled in phase one and read by index in phase two, so entry i belongs to import row i.
        /// </summary>
        private List<SubjectData> _subjectDatas;
        /// <summary>
        /// Replaced in phase two with the job's orders by sequence; phase three reads OrderId from
        /// it by the same index.
        /// </summary>
        private List<Order> _orders;
        /// <summary>
        /// The one response shared by all phases; its ErrorCount is what gates the later phases.
        /// </summary>
        private ImportJobReponse _importJobResponse;

        public JobOrderBulkImport(ISubjectDataImportRepository subjectDataImportRepository, 
                                  IOrderImportRepository orderImportRepository, 
                                  IOrderServicesImportRepositry orderServicesImportRepositry, 
                                  IJobFactoryService jobFactoryService,
                                  IOrderRepository orderRepository,
                                  IImportUnitOfWork unitOfWork)
        {
            _subjectDataImportRepository = subjectDataImportRepository;
            _orderImportRepository = orderImportRepository;
            _orderServiceImportRespository = orderServicesImportRepositry;
            _jobFactoryService = jobFactoryService;
            _orderRepository = orderRepository;
            _unitOfWork = unitOfWork;

            _subjectDatas = new List<SubjectData>();
            _orders = new List<Order>();
            _importJobResponse = new ImportJobReponse();

            _importJobResponse.IsErrorMessage = false;
        }

        public ImportJobReponse BulkImport(ImportJobRequest importJobRequest)
        {
            
            try
            {
                BulkImportSubjectData(importJobRequest);
                BulkUpdateOrders(importJobRequest);
                BulkImportOrderServices(importJobRequest);
                // The message is cleared only on a run with no errors; otherwise the accumulated
                // error text is returned.
                if (_importJobResponse.ErrorCount == 0) _importJobResponse.Message = string.Empty;
            }
           catch (System.Exception e)
            {
                // Catches what escapes the phases themselves and records it with an empty prefix.
                UpdateResponseWithException(e);
            }
            
            return _importJobResponse;
        }
        

        private void BulkImportSubjectData(ImportJobRequest importJobRequest) 
        {
            try
            {
                foreach (var importOrder in importJobRequest.ImportOrders)
                {
                    _subjectDatas.Add(_jobFactoryService.CreateSubjectData(importJobRequest.SchoolId, importOrder));
                }

                // The commit runs only if the import succeeded; on failure the error is recorded
                // and phase two returns at once.
                _subjectDataImportRepository.Import(_subjectDatas);
                _unitOfWork.Commit();
           }
            catch (System.Exception e)
            {
                UpdateResponseWithException(e, "Error bulk importing subjectdata records");
            }
        }

        private void BulkUpdateOrders(ImportJobRequest importJobRequest)
        {
            // Skipped when the subject data failed, so no order is linked to an unset subject id.
            if (_importJobResponse.ErrorCount > 0) return;

            // need to get the order_id primary keys - this is ugly but with large volumes SQL auto increment is taking a priority
            _orders =  _orderRepository.GetMany(o => o.JobId == importJobRequest.JobId).OrderBy(o => o.Sequence).ToList();

            try
            {
                // Counts the orders paired so far, which is also the index of the next import row.
                int i = 0;
                // Orders are taken in sequence order, so order i pairs with import row i.
                int ordersCount = _orders.Count();
                int importOrderCount = importJobRequest.ImportOrders.Count();
                
                 foreach (var order in _orders)
                {
                     // Orders beyond the number of import rows are left as read, but they are
                     // still sent to UpdateOrders below.
                     if (importOrderCount > i)
                    {
                        try
                        { 
                            order.JobId = importJobRequest.JobId;
                            order.AccountId = importJobRequest.AccountId;
                            // Reads the key from the subject data objects passed to Import, so
                            // this depends on those objects carrying their generated SubjectInfoId
                            // after the import.
                            order.RecId = _subjectDatas[i].SubjectInfoId;

                            // Fills the order's package values from the import row with the same
                            // index.
                            _jobFactoryService.UpdateOrderWithPackages(importJobRequest.ImportOrders[i], order);

                            i++;
                        }
                        catch (System.IndexOutOfRangeException)
                        { 
                        // if there is more orders than there is items
                        }
                        
                    }
                    if (i >= ordersCount) break;
                }

                // Saves every fetched order in one bulk call, then commits.
                _orderImportRepository.UpdateOrders(_orders);
                _unitOfWork.Commit();
            }
            catch (System.Exception e)
            {
                UpdateResponseWithException(e, "Error bulk updating order records");
            }
        }

        private void BulkImportOrderServices(ImportJobRequest importJobRequest)
        {
            if (_importJobResponse.ErrorCount > 0) return;

            var orderServices = new List<Entities.OrderService>();
            int i = 0;

            try
            {
                foreach (var importOrder in importJobRequest.ImportOrders)
                {
                    // If the job has fewer orders than import rows, _orders[i] throws once i
                    // passes the end; the catch records it, and nothing from this phase is
                    // imported.
                    orderServices.AddRange(_jobFactoryService.CreateOrderServices(importJobRequest.JobId, _orders[i].OrderId, importOrder));
                    i++;
                }

                _orderServiceImportRespository.Import(orderServices);
                _unitOfWork.Commit();


            }
            catch (System.Exception e)
            {
                UpdateResponseWithException(e, "Error bulk importing oder services records");
            }
        }

        /// <summary>
        /// Example: with an empty message so far, the prefix "Error bulk updating order records"
        /// and the exception text "timeout", the message becomes "Error bulk updating order records
        /// --&gt; timeout". A second error puts its prefix before that text and its own exception
        /// text at the end.
        /// </summary>
        private void UpdateResponseWithException(System.Exception ex, string message = "")
        {
            _importJobResponse.ErrorCount++;
            _importJobResponse.Message = message +" "+ _importJobResponse.Message + " --> " + ex.Message;
            _importJobResponse.IsErrorMessage = true;
        }
    }
}
