using VelviNex.Client.JobOrder;

namespace cropping
{
    /// <summary>
    /// Shows the image of the current order of the JobOrderViewModel it has as DataContext.
    /// </summary>
    public partial class Cropper6
    {
        /// <summary>
        /// The crop of the current order as of the last BindData; null without an order model.
        /// </summary>
        public Crop thisCrop;

        public Cropper6()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the crop of the current order again; call it after the order model is rebound.
        /// </summary>
        public void BindData()
        {
            var order = (DataContext as JobOrderViewModel)?.CurrentOrder;
            thisCrop = order == null ? null : new Crop { X = order.CropX, Y = order.CropY, W = order.CropW, H = order.CropH };
        }
    }
}
