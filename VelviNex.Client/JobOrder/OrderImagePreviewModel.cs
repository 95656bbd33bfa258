/*
 * Wraps an OrderImagePreview so bindings can edit it. Every property reads from and writes to the
 * wrapped object, and a setter raises change notification only when the new value differs from the
 * stored one. The model keeps no state besides the wrapped object, so changes made to that object
 * directly raise no notification.
 */
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    public class OrderImagePreviewModel : BindableBase
    {
        /// <summary>
        /// Stored without a null check; if it is null, every property access throws
        /// NullReferenceException.
        /// </summary>
        private readonly OrderImagePreview _orderImagePreview;

        public OrderImagePreviewModel(OrderImagePreview orderImagePreview)
        {
            _orderImagePreview = orderImagePreview;
        }

        public int JobId
        {
            set
            {
                // Equal values return before anything is stored, so assigning the current JobId
                // again never calls OnPropertyChanged.
                if (_orderImagePreview.JobId == value)
                    return;

                _orderImagePreview.JobId = value;
                // The string passed must match the property name exactly, or bindings to JobId
                // will not refresh.
                OnPropertyChanged("JobId");
            }
            get { return _orderImagePreview.JobId; }
        }

        public int RecId
        {
            set
            {
                if (_orderImagePreview.RecId == value)
                    return;

                _orderImagePreview.RecId = value;
                OnPropertyChanged("RecId");
            }
            get { return _orderImagePreview.RecId; }
        }

        public int OrderSeq
        {
            set
            {
                if (_orderImagePreview.OrderSeq == value)
                    return;

                // The value is stored before the notification, so handlers that read OrderSeq
                // already see the new value.
                _orderImagePreview.OrderSeq = value;
                OnPropertyChanged("OrderSeq");
            }
            get { return _orderImagePreview.OrderSeq; }
        }

        public int FilterSeq
        {
            set
            {
                if (_orderImagePreview.FilterSeq == value)
                    return;

                // FilterSeq and FilterSet are stored separately; assigning one never notifies for
                // the other.
                _orderImagePreview.FilterSeq = value;
                OnPropertyChanged("FilterSeq");
            }
            get { return _orderImagePreview.FilterSeq; }
        }

        public int FilterSet
        {
            set
            {
                if (_orderImagePreview.FilterSet == value)
                    return;

                _orderImagePreview.FilterSet = value;
                OnPropertyChanged("FilterSet");
            }
            get { return _orderImagePreview.FilterSet; }
        }

        public string ImageName
        {
            set
            {
                // String == compares contents, so assigning an equal copy is skipped, while null
                // and "" count as different and do notify.
                if (_orderImagePreview.ImageName == value)
                    return;

                _orderImagePreview.ImageName = value;
                OnPropertyChanged("ImageName");
            }
            get { return _orderImagePreview.ImageName; }
        }

        public string FirstName
        {
            set
            {
                if (_orderImagePreview.FirstName == value)
                    return;

                _orderImagePreview.FirstName = value;
                OnPropertyChanged("FirstName");
            }
            get { return _orderImagePreview.FirstName; }
        }

        public string LastName
        {
            set
            {
                if (_orderImagePreview.LastName == value)
                    return;

                _orderImagePreview.LastName = value;
                OnPropertyChanged("LastName");
            }
            get { return _orderImagePreview.LastName; }
        }

        public decimal CropX
        {
            set
            {
                // Decimal equality ignores scale: 1.0m and 1.00m are equal, so a change of scale
                // alone neither stores the new value nor notifies.
                if (_orderImagePreview.CropX == value)
                    return;

                _orderImagePreview.CropX = value;
                OnPropertyChanged("CropX");
            }
            get { return _orderImagePreview.CropX; }
        }

        public decimal CropY
        {
            set
            {
                if (_orderImagePreview.CropY == value)
                    return;

                _orderImagePreview.CropY = value;
                OnPropertyChanged("CropY");
            }
            get { return _orderImagePreview.CropY; }
        }

        public decimal CropW
        {
            set
            {
                if (_orderImagePreview.CropW == value)
                    return;

                _orderImagePreview.CropW = value;
                OnPropertyChanged("CropW");
            }
            get { return _orderImagePreview.CropW; }
        }

        public decimal CropH
        {
            set
            {
                if (_orderImagePreview.CropH == value)
                    return;

                _orderImagePreview.CropH = value;
                OnPropertyChanged("CropH");
            }
            get { return _orderImagePreview.CropH; }
        }
    }
}
