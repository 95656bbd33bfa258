using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Services
{
    public class OrderImageService : IOrderImage
    {        
         private readonly ISubjectDataRepository _subjectDataRepository;
         private readonly IOrderServiceRepository _orderServiceRepository;
         private readonly IOrderRepository _orderRepository;
         private readonly IUnitOfWork _unitOfWork;

        public OrderImageService(ISubjectDataRepository subjectDataRepository, IOrderRepository orderRepository, IOrderServiceRepository orderServiceRepository, IUnitOfWork unitOfWork)
        {
            _subjectDataRepository = subjectDataRepository;
            _orderRepository = orderRepository;
            _orderServiceRepository = orderServiceRepository;
            _unitOfWork = unitOfWork;
        }
              

        /// <summary>
        /// Saves the image and anything else it may need to save
        /// a slate will create a blank subject data almost certainly
        /// </summary>
        /// <param name="slateOrder"></param>
        public SlateOrder Slate(int schoolId, Order slateOrder)
        {
            // Each call adds a new subject row, even when the order already has one.
            var slate = new SlateOrder();

            var subjectdata = _subjectDataRepository.Add(
                new SubjectData
                {
                    FirstName = "SLATE",
                    LastName = "SLATE",
                    SchoolId = schoolId
                });


            // a slated image currently has constant data to be added to the order
            // touching up an image or saving the order will remove this again
            //When an order is marked slate then automatically 
            //add 1 entry in Physical Image Lines Record
            //Q 1  5Blank Back in Frame 
            //and in Logical Image Lines Record 
            //P 1  Blank Back in Frame

            slateOrder.P1 = "SL";
            // One "SL" line in slot 1; slots 2 to 10 are cleared so no earlier package survives on
            // a slated order.
            slateOrder.Q1 = 1;
            

            slateOrder.P2 = null;
            slateOrder.Q2 = 0;
            slateOrder.P3 = null;
            slateOrder.Q3 = 0;
            slateOrder.P4 = null;
            slateOrder.Q4 = 0;
            slateOrder.P5 = null;
            slateOrder.Q5 = 0;
            slateOrder.P6 = null;
            slateOrder.Q6 = 0;
            slateOrder.P7 = null;
            slateOrder.Q7 = 0;
            slateOrder.P8 = null;
            slateOrder.Q8 = 0;
            slateOrder.P9 = null;
            slateOrder.Q9 = 0;
            slateOrder.P10 = null;
            slateOrder.Q10 = 0;
            slateOrder.Slate = true;

            // An OrderId above zero updates an existing order; otherwise the order is added and
            // the returned instance is used from here on.
            if (slateOrder.OrderId > 0)
            {
                _orderRepository.Update(slateOrder);        
            }
            else
            {
                slateOrder = _orderRepository.Add(slateOrder);                
            }

            //remove any services
            _orderServiceRepository.Delete(s=>s.OrderId.Equals(slateOrder.OrderId));
            // This commit must come before RecId is set, because the subject row needs its
            // generated SubjectInfoId.
            _unitOfWork.Commit();

            slateOrder.RecId = subjectdata.SubjectInfoId;
            _orderRepository.Update(slateOrder);
            _unitOfWork.Commit();

            slate.SubjectData = subjectdata;
            slate.Order = slateOrder;

            return slate;
        }
    }
}
