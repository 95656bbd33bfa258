/*
 * Business services here sit between callers and the data repositories for jobs, job fields, job
 * types, orders, order services, subject data and pre-order data. Most methods that take a
 * username first resolve it to an account through GetByUserName, then use that account id to
 * filter reads, to stamp new records or to check ownership before an update. For existing records
 * (id greater than zero) a mismatched account makes the method return without saving or raising an
 * error. New records are stamped with the caller's account instead. Most write methods stage
 * changes through a repository and then call Commit on the shared unit of work.
 */
namespace VelviNex.Business.Services
{
    using VelviNex.Business.Contracts;
    using VelviNex.DataAccess.Contracts;
    using VelviNex.DataAccess.Core;
    using VelviNex.Entities;
    using VelviNex.Entities.ReadOnly;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Builds a JobDetailsInfo for one job from the job itself, its orders keyed by sequence, its
    /// folders, every field definition, the job's field selections and subject data matched to
    /// orders.
    /// </summary>
    public class JobDetailService : IJobDetailService
    {
        #region Fields
        private readonly IJobRepository _jobRepository;
        private readonly IFolderRepository _folderRepository;
        private readonly IFieldRepository _fieldRepository;
        private readonly IOrderRepository _orderRepository;
        private readonly IJobsFieldRepository _jobsFieldRepository;
        private readonly ISubjectDataRepository _subjectDataRepository;
        #endregion
        #region Constructors


        public JobDetailService(IJobRepository jobRepository, IFolderRepository folderRepository, IFieldRepository fieldRepository, IOrderRepository orderRepository, IJobsFieldRepository jobsFieldRepository, ISubjectDataRepository subjectDataRepository)
        {
            _jobRepository = jobRepository;
            _folderRepository = folderRepository;
            _fieldRepository = fieldRepository;
            _orderRepository = orderRepository;
            _jobsFieldRepository = jobsFieldRepository;
            _subjectDataRepository = subjectDataRepository;

        }
        #endregion
        #region IJobDetailService Methods

        /// <summary>
        /// The job is loaded first because its AccountId scopes the order and folder queries. Those
        /// two queries filter by account and job id, jobsFields filters by job id only, and
        /// AllFields is not filtered at all.
        /// </summary>
        public JobDetailsInfo GetJobDetails(int jobId)
        {
            var job = _jobRepository.GetById(jobId);
            // Sorting by Sequence fills the dictionary below in ascending sequence order; OrderBy
            // is deferred, so the query runs when the foreach enumerates it.
            var orders = _orderRepository.GetMany(o => o.AccountId == job.AccountId && o.JobId == jobId)
                .OrderBy(o => o.Sequence);
            var folders = _folderRepository.GetMany(f => f.AccountId == job.AccountId && f.JobId == jobId).ToList();
            var allFields = _fieldRepository.GetAll();
            var jobsFields = _jobsFieldRepository.GetMany(j => j.JobId == jobId);

            // ProgramNumber comes from a second lookup, GetJobInfoById, not from the job entity
            // loaded above. Orders starts empty and is filled from the sorted query next.
            var jobDetails = new JobDetailsInfo
            {
                AllFields = allFields,
                Folders = folders,
                JobName = job.JobName,
                ProgramNumber = _jobRepository.GetJobInfoById(jobId).ProgramNumber,
                JobsFieldList = jobsFields,
                Orders = new Dictionary<int, Order>()
            };

            foreach (var order in orders)
            {
                try
                {
                    // Dictionary.Add throws ArgumentException when the key already exists. If two
                    // orders share sequence 5, the second Add fails and the catch rethrows it as a
                    // DataException naming the job, with the original as inner exception.
                    jobDetails.Orders.Add(order.Sequence, order);
                }
                catch (ArgumentException exception)
                {
                    throw new DataException($"There is a duplicate sequance on the job {job.JobName}", exception);
                }

            }
            // Set before the lookup so the result holds an empty list, not null, when the job has
            // no subject data.
            jobDetails.SubjectsForOrders = new List<SubjectData>();
            // Materialized once because the loop below scans it with Any and First for every
            // order.
            var osd = _subjectDataRepository
                              .GetByJob(job.JobId)
                              .ToArray();
            if (osd.Any())
            {
                foreach (var current in jobDetails.Orders.Values)
                {
                    // An order gets a subject only when its RecId is positive and some row shares
                    // its Sequence; the match is by Sequence, not RecId. Example: orders at
                    // sequences 1, 2, 3 with RecIds 7, 0, 9 and rows for sequences 1 and 3 yield
                    // two subjects. SubjectsForOrders can therefore be shorter than Orders and is
                    // not index-aligned with it.
                    if (current.RecId > 0 && osd.Any(josdi => josdi.Sequence == current.Sequence))
                    {
                        // If several rows share the sequence, First takes the earliest one in the
                        // array.
                        var dbSubjectData = osd.First(josdi => josdi.Sequence == current.Sequence);
                        // A new SubjectData is built property by property from the row, so the
                        // list holds objects separate from those the repository returned.
                        SubjectData subject = new SubjectData
                        {
                            Address = dbSubjectData.Address,
                            Age = dbSubjectData.Age,
                            Bats = dbSubjectData.Bats,
                            Birthdate = dbSubjectData.Birthdate,
                            City = dbSubjectData.City,
                            Coach = dbSubjectData.Coach,
                            Custom1 = dbSubjectData.Custom1,
                            Custom2 = dbSubjectData.Custom2,
                            Custom3 = dbSubjectData.Custom3,
                            Custom4 = dbSubjectData.Custom4,
                            Email = dbSubjectData.Email,
                            FirstName = dbSubjectData.FirstName,
                            Grade = dbSubjectData.Grade,
                            GroupShot = dbSubjectData.GroupShot,
                            GSBR = dbSubjectData.GSBR,
                            Height = dbSubjectData.Height,
                            Highlights = dbSubjectData.Highlights,
                            Homeroom = dbSubjectData.Homeroom,
                            LastField = dbSubjectData.LastField,
                            LastName = dbSubjectData.LastName,
                            League = dbSubjectData.League,
                            Parent1 = dbSubjectData.Parent1,
                            Parent2 = dbSubjectData.Parent2,
                            Phone1 = dbSubjectData.Phone1,
                            Phone2 = dbSubjectData.Phone2,
                            Pose = dbSubjectData.Pose,
                            PosPlayed = dbSubjectData.PosPlayed,
                            RecId = dbSubjectData.RecId,
                            SchoolId = dbSubjectData.SchoolId,
                            State = dbSubjectData.State,
                            StudentId = dbSubjectData.StudentId,
                            SubjectInfoId = dbSubjectData.SubjectInfoId,
                            Teacher = dbSubjectData.Teacher,
                            Team = dbSubjectData.Team,
                            Throws = dbSubjectData.Throws,
                            Title = dbSubjectData.Title,
                            Town = dbSubjectData.Town,
                            Uniform = dbSubjectData.Uniform,
                            Weight = dbSubjectData.Weight,
                            Zip = dbSubjectData.Zip
                        };
                        jobDetails.SubjectsForOrders.Add(subject);
                    }
                }
            }

            return jobDetails;
        }

        #endregion
    }


    /// <summary>
    /// Job operations scoped to the account behind a username, plus creating orders for new images
    /// and building the job detail report.
    /// </summary>
    public class JobService : IJobService
    {
        private readonly IJobRepository _jobRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IAccountRepository _accountRepository;
        private readonly IOrderRepository _orderRepository;
        private readonly IJobsFieldRepository _jobsFieldRepository;
        private readonly IJobTypeRepository _jobTypeRepository;

        public JobService(IJobRepository jobRepository, IUnitOfWork unitOfWork, IAccountRepository accountRepository, IOrderRepository orderRepository, IJobsFieldRepository jobsFieldRepository, IJobTypeRepository jobTypeRepository)
        {
            _jobRepository = jobRepository;
            _unitOfWork = unitOfWork;
            _accountRepository = accountRepository;
            _orderRepository = orderRepository;
            _jobsFieldRepository = jobsFieldRepository;
            _jobTypeRepository = jobTypeRepository;
        }


        /// <summary>
        /// An existing job is updated only when both the incoming AccountId and the stored job's
        /// AccountId equal the caller's. Otherwise the method returns early, saving neither the job
        /// nor its fields. A new job is stamped with the caller's account and added. The job and
        /// its field changes are persisted together by the single Commit at the end.
        /// </summary>
        public void Save(Job value, string username)
        {
            var account = _accountRepository.GetByUserName(username);
            if (value.JobId > 0)
            {
                // The null-conditional makes a JobId that is not found compare as null, which
                // never equals an int AccountId, so that case also returns early.
                if (value.AccountId != account.AccountId || _jobRepository.GetById(value.JobId)?.AccountId != account.AccountId)
                {
                    return;
                }
                _jobRepository.Update(value);
            }
            else
            {
                value.AccountId = account.AccountId;
                _jobRepository.Add(value);
            }

            // Fields are upserted only when JobFields is non-null: a JobFieldId above zero means
            // update, anything else means add.
            if (value.JobFields != null)
            {
                foreach (var jobsField in value.JobFields)
                {
                    if (jobsField.JobFieldId > 0)
                    {
                        _jobsFieldRepository.Update(jobsField);

                    }
                    else
                    {
                        _jobsFieldRepository.Add(jobsField);
                    }
                }
            }
            _unitOfWork.Commit();
        }

        /// <summary>
        /// True when no job in the caller's account has this name; a null result from GetMany also
        /// counts as unique. Jobs in other accounts are not considered.
        /// </summary>
        public bool IsUnique(string name, string username)
        {
            var account = _accountRepository.GetByUserName(username);
            var data = _jobRepository.GetMany(j => j.JobName == name && j.AccountId == account.AccountId);
            return (data == null || !data.Any());
        }

        public IEnumerable<Job> GetForAccount(string username)
        {
            var account = _accountRepository.GetByUserName(username);

            return _jobRepository.GetMany(j => j.AccountId == account.AccountId);
        }

        /// <summary>
        /// The filter includes the account, so a job id from another account is not returned.
        /// </summary>
        public Job Get(int jobId, string username)
        {
            var account = _accountRepository.GetByUserName(username);

            return _jobRepository.Get(j => j.AccountId == account.AccountId && j.JobId == jobId);
        }

        /// <summary>
        /// The caller's account id is passed to the stored procedure together with the job id; the
        /// method itself does not check ownership.
        /// </summary>
        public void Delete(int id, string username)
        {
            var account = _accountRepository.GetByUserName(username);

            _jobRepository.DeleteStoredProc(id, account.AccountId);
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Creates one order per image name, numbered consecutively after BaseSequence. For
        /// example, with BaseSequence 10 and three images the orders get sequences 11, 12 and 13.
        /// Orders take the job's AccountId and are saved with one AddRange and one Commit.
        /// </summary>
        public void AddImages(AddImagesInfo addImagesInfo)
        {
            var sequence = addImagesInfo.BaseSequence;
            var toAdd = new List<Order>();
            var job = _jobRepository.GetById(addImagesInfo.JobId);
            foreach (var image in addImagesInfo.ImagesNeedingOrders)
            {
                // Incrementing before use makes the first new order BaseSequence + 1, never
                // BaseSequence itself.
                sequence++;
                // Crop starts at X 50, Y 50 and W 100. H is 84 when ImagesAreFullSize is set and
                // 100 otherwise.
                var order = new Order
                {
                    AccountId = job.AccountId,
                    ImageName = image,
                    JobId = addImagesInfo.JobId,
                    Sequence = sequence,
                    CropX = new decimal(50),
                    CropY = new decimal(50),
                    CropW = new decimal(100),
                    CropH = addImagesInfo.ImagesAreFullSize ? new decimal(84) : new decimal(100)                    
                };
                order.SetRollFrame();
                toAdd.Add(order);
            }
            _orderRepository.AddRange(toAdd);
            _unitOfWork.Commit();
        }

        public JobDetailReport GetJobDetailReport(int jobId)
        {
            var report = _jobRepository.GetJobDetailReport(jobId);
            // The job type description is filled in only when the report carries a Job; otherwise
            // JobType keeps whatever the repository set.
            if (report.Job != null)
                report.JobType = GetJobType(report.Job.JobTypeId);
            return report;
        }

        /// <summary>
        /// Every exception is caught, so whether the lookup throws or returns null (which causes a
        /// NullReferenceException on JobTypeDesc), the result is an empty string.
        /// </summary>
        private string GetJobType(int jobTypeId)
        {
            try
            {
                return _jobTypeRepository.GetById(jobTypeId).JobTypeDesc;
            }
            catch (Exception)
            {

                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Reads and writes the field selections attached to jobs.
    /// </summary>
    public class JobsFieldService : IJobsFieldService
    {
        private IAccountRepository _accountRepository;
        private IJobsFieldRepository _jobsFieldRepository;
        private IUnitOfWork _unitOfWork;
        private IJobRepository _jobRepository;

        public JobsFieldService(IJobsFieldRepository jobsFieldRepository, IUnitOfWork unitOfWork, IAccountRepository accountRepository, IJobRepository jobRepository)
        {
            _jobsFieldRepository = jobsFieldRepository;
            _unitOfWork = unitOfWork;
            _accountRepository = accountRepository;
            _jobRepository = jobRepository;
        }

        public void DeleteByJob(int id)
        {
            // Removes every field row of the job in one delete by predicate, then commits.
            _jobsFieldRepository.Delete(jf => jf.JobId == id);
            _unitOfWork.Commit();
        }

        public IEnumerable<JobFieldInfo> GetFieldList(int jobId)
        {
            return _jobsFieldRepository.GetJobFieldList(jobId);
        }

        public IEnumerable<JobsField> GetByJobId(int id, string username)
        {
            var account = _accountRepository.GetByUserName(username);
            // An empty list is returned, not null, when the job is not found in the caller's
            // account, so callers can enumerate the result either way.
            if (_jobRepository.Get(j => j.AccountId == account.AccountId && j.JobId == id) == null) return new List<JobsField>();

            return _jobsFieldRepository.GetMany(j => j.JobId == id);
        }

        public void Save(JobsField value, string username)
        {
            // The choice between insert and update rests only on JobFieldId being positive; it is
            // followed by an immediate Commit.
            if (value.JobFieldId > 0)
            {
                _jobsFieldRepository.Update(value);

            }
            else
            {
                _jobsFieldRepository.Add(value);
            }

            _unitOfWork.Commit();
        }
    }

    /// <summary>
    /// Read-only lookups of job types.
    /// </summary>
    public class JobTypeService : IJobTypeService
    {
        private IJobTypeRepository _jobTypeRepository;

        public JobTypeService(IJobTypeRepository jobTypeRepository)
        {
            _jobTypeRepository = jobTypeRepository;
        }

        public JobType Get(int id)
        {
            return _jobTypeRepository.Get(jt => jt.JobTypeId == id);
        }

        public IEnumerable<JobType> GetAll()
        {
            return _jobTypeRepository.GetAll();
        }
    }

    /// <summary>
    /// Order reads and writes, mostly scoped to the caller's account, including a save path that
    /// checks the order's RecId against the school's subject data.
    /// </summary>
    public class OrderService : IOrderService
    {
        private readonly IOrderRepository _orderRepository;
        private readonly IAccountRepository _accountRepository;
        private readonly ISubjectDataService _subjectDataService;
        private readonly IUnitOfWork _unitOfWork;

        public OrderService(IOrderRepository orderRepository, IAccountRepository accountRepository, ISubjectDataService subjectDataService, IUnitOfWork unitOfWork)
        {
            _orderRepository = orderRepository;
            _accountRepository = accountRepository;
            _subjectDataService = subjectDataService;
            _unitOfWork = unitOfWork;
        }


        public IEnumerable<Order> GetByJob(int jobid, string username)
        {
            var account = _accountRepository.GetByUserName(username);

            // Only the caller's orders for the job are returned, in ascending Sequence.
            return _orderRepository.GetMany(o => o.AccountId == account.AccountId && o.JobId == jobid).OrderBy(o => o.Sequence);
        }


        public void Save(Order order, string username)
        {
            var account = _accountRepository.GetByUserName(username);
            // Uses the same ownership pattern as job saving: existing orders must match the
            // caller's account both as sent and as stored, or nothing is saved.
            if (order.OrderId > 0)
            {
                if (order.AccountId != account.AccountId || _orderRepository.GetById(order.OrderId)?.AccountId != account.AccountId)
                {
                    return;
                }

                _orderRepository.Update(order);
            }
            else
            {
                order.AccountId = account.AccountId;
                _orderRepository.Add(order);
            }
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Reports failure through the response instead of throwing. An ownership mismatch gives
        /// IsValid false with a fixed message. Any exception from validation, the repository or
        /// Commit is caught, and its message is returned with IsValid false. The account lookup
        /// runs outside the try, so its exceptions still propagate. For a new order, Value is
        /// whatever Add returns.
        /// </summary>
        public ServiceResponse<Order> SaveWithValidation(Order order, string userName, int schoolId)
        {
            var account = _accountRepository.GetByUserName(userName);
            ServiceResponse<Order> response = new ServiceResponse<Order>();
            try
            {
                if (order.OrderId > 0)
                {
                    if (order.AccountId != account.AccountId || _orderRepository.GetById(order.OrderId)?.AccountId != account.AccountId)
                    {
                        return new ServiceResponse<Order>()
                        {
                            IsValid = false,
                            Message = "Invalid order or the logged in account"
                        };
                    }

                    // Validation runs before Update, so a failed RecId check throws before
                    // anything is staged and the catch returns the DataException message.
                    ValidateVelviNexId(order, schoolId);

                    _orderRepository.Update(order);

                    response.Value = order;
                    response.IsValid = true;
                }
                else
                {
                    // The new-order path validates first too; the account is stamped only after
                    // validation passes.
                    ValidateVelviNexId(order, schoolId);

                    order.AccountId = account.AccountId;
                    response.Value = _orderRepository.Add(order);
                    response.IsValid = true;

                }
                _unitOfWork.Commit();
            }
            catch (Exception exception)
            {
                response.IsValid = false;
                response.Message = exception.Message;
            }
            return response;
        }

        private void ValidateVelviNexId(Order order, int schoolId)
        {
            // The subject is looked up by the order's RecId within the given school. A missing
            // subject or a SubjectInfoId different from RecId throws; for example, RecId 42 passes
            // only if the returned subject has SubjectInfoId 42.
            var subject = _subjectDataService.GetById(order.RecId, schoolId);
            if (subject == null || !subject.SubjectInfoId.Equals(order.RecId))
                throw
                    new DataException(string.Format("Cannot find record for Velvinex Id {0} for the current order.  The VelviNex Id does not exist in the school database.", order.RecId));
        }

        /// <summary>
        /// Every order is stamped with the caller's account and added as new; there is no update
        /// path. The same list instance is returned.
        /// </summary>
        public List<Order> Save(List<Order> toSave, string username)
        {
            var account = _accountRepository.GetByUserName(username);
            var validated = new List<Order>();
            foreach (var order in toSave)
            {
                order.AccountId = account.AccountId;
                validated.Add(order);
            }

            _orderRepository.AddRange(toSave);
            _unitOfWork.Commit();
            return toSave;
        }

        public void UpdateWithPreOrder(int jobId, int schoolId, bool refresh = false)
        {
            // The refresh flag is passed through unchanged, and the repository's changes are
            // committed afterwards.
            _orderRepository.UpdateWithPreOrder(jobId, schoolId, refresh);
            _unitOfWork.Commit();
        }

        public Order GetPreOrder(int orderId)
        {
            // Looks up the order by id alone, with no account filter.
            return _orderRepository.Get(o => o.OrderId.Equals(orderId));
        }

        /// <summary>
        /// Three guards run in order: the incoming AccountId must match the caller, OrderId must be
        /// positive, and the stored order must exist under the caller's account. Any failure
        /// returns silently, and the stored entity, not the argument, is deleted.
        /// </summary>
        public void DeleteByOrderIdAndUsername(Order order, string username)
        {
            var account = _accountRepository.GetByUserName(username);
            if (order.AccountId != account.AccountId) return;
            if (order.OrderId <= 0) return;
            var deleteOrder = _orderRepository.GetById(order.OrderId);
            if (deleteOrder?.AccountId != account.AccountId) return;
            _orderRepository.Delete(deleteOrder);
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Removes all orders and services for this job/sequence combination.
        /// This is used when clearing an image from a roll frame
        /// </summary>
        public void DeleteInfo(int jobId, int sequence)
        {
            // Unlike most write methods here, this one does not call Commit afterwards.
            _orderRepository.DeleteOrderInfo(jobId, sequence);
        }

        /// <summary>
        /// Used after assigning an image to a roll frame.
        /// Inserts preorder information when the image has DMId.  
        /// Creates an empty order when no DMId.
        /// Also adds the service values for both.
        /// </summary>
        /// <returns>Returns the added order</returns>
        public Order InsertOrderInfo(int jobId, int sequence, string username)
        {
            var account = _accountRepository.GetByUserName(username);
            // AccountId is set on the returned object after the repository call, and no Commit
            // follows in this method.
            var order = _orderRepository.InsertOrderInfo(jobId, sequence);
            order.AccountId = account.AccountId;
            return order;
        }

        public Order InsertOrderInfo_v4(int jobId, int sequence, string username)
        {
            var account = _accountRepository.GetByUserName(username);
            // Same flow as InsertOrderInfo but through the repository's _v4 call; the account is
            // again set only on the returned object.
            var order = _orderRepository.InsertOrderInfo_v4(jobId, sequence);
            order.AccountId = account.AccountId;
            return order;
        }

        /// <summary>
        /// The highest sequence with an image in the job, or 0.
        /// </summary>
        public int GetMaxSequence(int jobId)
        {
            return _orderRepository.GetMaxSequence(jobId);
        }

    }

    /// <summary>
    /// Stages adds, updates and deletes of order-service rows, and commits within each call.
    /// </summary>
    public class OrderServiceService : IOrderServiceService
    {
        private IOrderServiceRepository _orderServiceRepository;
        private IUnitOfWork _unitOfWork;

        public OrderServiceService(IOrderServiceRepository orderServiceRepository, IUnitOfWork unitOfWork)
        {
            _orderServiceRepository = orderServiceRepository;
            _unitOfWork = unitOfWork;
        }

        public void AddRange(List<Entities.OrderService> toAdd)
        {
            _orderServiceRepository.AddRange(toAdd);
            _unitOfWork.Commit();
        }

        public void Delete(int orderId)
        {
            // Removes every service row belonging to the order.
            _orderServiceRepository.Delete(osj => osj.OrderId == orderId);
            _unitOfWork.Commit();
        }

        public void Delete(List<Entities.OrderService> toDestroy)
        {
            // One delete per item by its JobOrderServicesId, then a single Commit, which runs even
            // when the list is empty.
            foreach (var destroy in toDestroy)
            {
                _orderServiceRepository.Delete(destroy.JobOrderServicesId);
            }
            _unitOfWork.Commit();
        }


        public void Delete(int serviceId, int jobId, int orderId)
        {

            // Only the first matching row is deleted even when several match, and Commit runs even
            // when nothing matched.
            var fromDb =
                new List<Entities.OrderService>(
                    _orderServiceRepository.GetMany(candidate => candidate.OrderId == orderId && candidate.ServiceId == serviceId && candidate.JobId == jobId));
            if (fromDb.Count > 0)
            {
                _orderServiceRepository.Delete(fromDb[0].JobOrderServicesId);
            }
            _unitOfWork.Commit();
        }
        public List<Entities.OrderService> GetByOrderId(int orderId)
        {
            // Copied into a new List so the caller receives a materialized collection.
            return
                new List<Entities.OrderService>(_orderServiceRepository.GetMany(osj => osj.OrderId == orderId))
                ;
        }

        /// <summary>
        /// The order's services with their descriptions.
        /// </summary>
        public IEnumerable<OrderServiceInfo> GetOrderServices(int orderId)
        {
            return _orderServiceRepository.GetByOrderId(orderId);
        }

        public void Save(Entities.OrderService orderService)
        {
            // Update or add is decided by looking up the stored row: it is updated only when a row
            // is found with a positive id, otherwise the argument is added.
            var fromDb = _orderServiceRepository.GetById(orderService.JobOrderServicesId);
            if (fromDb != null && fromDb.JobOrderServicesId > 0)
            {
                _orderServiceRepository.Update(orderService);
            }
            else
            {
                _orderServiceRepository.Add(orderService);
            }
            _unitOfWork.Commit();
        }
    }

    public class OrderSubjectService : IOrderSubjectDataService
    {
        private readonly IOrderRepository _orderRepository;
        private readonly ISubjectDataRepository _subjectDataRepository;
        private readonly IOrderServiceRepository _orderServiceRepository;

        public OrderSubjectService(IOrderRepository orderRepository,
            ISubjectDataRepository subjectDataRepository,
            IOrderServiceRepository orderServiceRepository)
        {
            _orderRepository = orderRepository;
            _subjectDataRepository = subjectDataRepository;
            _orderServiceRepository = orderServiceRepository;
        }
        /// <summary>
        /// Combines three independent lookups, the order, the subject by subjectDataId and the
        /// order's services, into one result object.
        /// </summary>
        public OrderSubjectDataWithPreOrder GetOrderSubjectWithPreOrder(int orderId, int schoolId, int subjectDataId)
        {
            var order = _orderRepository.GetById(orderId);
            var subject = _subjectDataRepository.GetById(subjectDataId);
            var services = _orderServiceRepository.GetByOrderId(orderId);
            return new OrderSubjectDataWithPreOrder {
                Order = order,
                SubjectData = subject,
                OrderServices = services
            };
        }
    }

    public class PackageService : IPackageService
    {
        private IPackageRepository _packageRepository;

        public PackageService(IPackageRepository packageRepository)
        {
            _packageRepository = packageRepository;
        }
    }


    public class PreOrderDataService : IPreOrderDataService
    {
        private readonly IPreOrderDataRepository _preOrderDataRepository;

        public PreOrderDataService(IPreOrderDataRepository preOrderDataRepository)
        {
            _preOrderDataRepository = preOrderDataRepository;
        }

        /// <summary>
        /// Groups the school's pre-order rows by SubjectDataId, keeping repository order inside
        /// each list. Rows with SubjectDataIds 5, 7, 5 give key 5 with the first and third rows and
        /// key 7 with the second. Subjects without rows get no key.
        /// </summary>
        public Dictionary<int, List<PreOrderData>> GetBySchool(int schoolId)
        {
            var preOrders = _preOrderDataRepository.GetBySchool(schoolId);
            var mapped = new Dictionary<int, List<PreOrderData>>();
            foreach (var preOrderData in preOrders)
            {

                if (!mapped.ContainsKey(preOrderData.SubjectDataId))
                {
                    mapped.Add(preOrderData.SubjectDataId, new List<PreOrderData>());
                }
                mapped[preOrderData.SubjectDataId].Add(preOrderData);
            }

            return mapped;
        }
    }
}
