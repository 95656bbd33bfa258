using System.Runtime.CompilerServices;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    /// <summary>
    /// Bindable view of the order (image) being worked on; setters write straight into the wrapped
    /// OrderInfo, which is what the job order is saved with, and mark the order changed.
    /// </summary>
    public class CurrentOrderModel : BindableBase
    {
        private OrderInfo _order = new OrderInfo();
        private bool _hasChanges;

        /// <summary>
        /// Wraps the given order; loading alone never counts as a change.
        /// </summary>
        public void LoadOrder(OrderInfo order)
        {
            _order = order ?? new OrderInfo();
            _hasChanges = false;
            OnPropertyChanged(string.Empty);
        }

        public bool HasChanges
        {
            get { return _hasChanges; }
            set { _hasChanges = value; }
        }

        /// <summary>
        /// The subject's id as text; an order with no subject (RecId 0) gives an empty string, and
        /// text that is not a number sets 0.
        /// </summary>
        public string RecId
        {
            get { return _order.RecId > 0 ? _order.RecId.ToString() : string.Empty; }
            set
            {
                int recId;
                int.TryParse(value, out recId);
                _order.RecId = recId;
                Changed();
            }
        }

        public bool IsSlate { get { return _order.Slate; } set { _order.Slate = value; Changed(); } }

        public string P1 { get { return _order.P1; } set { _order.P1 = value; Changed(); } }
        public string P2 { get { return _order.P2; } set { _order.P2 = value; Changed(); } }
        public string P3 { get { return _order.P3; } set { _order.P3 = value; Changed(); } }
        public string P4 { get { return _order.P4; } set { _order.P4 = value; Changed(); } }
        public string P5 { get { return _order.P5; } set { _order.P5 = value; Changed(); } }
        public string P6 { get { return _order.P6; } set { _order.P6 = value; Changed(); } }
        public int Q1 { get { return _order.Q1; } set { _order.Q1 = value; Changed(); } }
        public int Q2 { get { return _order.Q2; } set { _order.Q2 = value; Changed(); } }
        public int Q3 { get { return _order.Q3; } set { _order.Q3 = value; Changed(); } }
        public int Q4 { get { return _order.Q4; } set { _order.Q4 = value; Changed(); } }
        public int Q5 { get { return _order.Q5; } set { _order.Q5 = value; Changed(); } }
        public int Q6 { get { return _order.Q6; } set { _order.Q6 = value; Changed(); } }

        public decimal CropX { get { return _order.CropX; } set { _order.CropX = value; Changed(); } }
        public decimal CropY { get { return _order.CropY; } set { _order.CropY = value; Changed(); } }
        public decimal CropW { get { return _order.CropW; } set { _order.CropW = value; Changed(); } }
        public decimal CropH { get { return _order.CropH; } set { _order.CropH = value; Changed(); } }

        public int OrderId { get { return _order.OrderId; } }
        public int JobId { get { return _order.JobId; } }
        public int OrderSeq { get { return _order.OrderSeq; } }
        public int FilterSeq { get { return _order.FilterSeq; } }
        public int JobImageCount { get { return _order.JobImageCount; } }
        public int JobRecordCount { get { return _order.JobRecordCount; } }
        public int AccountId { get { return _order.AccountId; } }
        public string Frame { get { return _order.Frame; } }
        public string Roll { get { return _order.Roll; } }
        public string ImageName { get { return _order.ImageName; } }
        public bool AllowEdit { get { return _order.AllowEdit; } }

        /// <summary>
        /// An editable order that is not a slate already can be slated.
        /// </summary>
        public bool IsSlateEnabled { get { return AllowEdit && !IsSlate; } }

        /// <summary>
        /// An info slot can be inserted at any editable order.
        /// </summary>
        public bool IsInsertEnabled { get { return AllowEdit; } }

        /// <summary>
        /// Copy last takes the subject of the order one sequence before, so the first order has
        /// nothing to copy.
        /// </summary>
        public bool IsCopyLastenabled { get { return AllowEdit && OrderSeq > 1; } }

        private void Changed([CallerMemberName] string propertyName = null)
        {
            _hasChanges = true;
            OnPropertyChanged(propertyName);
        }
    }
}
