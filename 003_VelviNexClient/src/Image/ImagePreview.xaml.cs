using System;
using System.Windows.Input;

namespace VelviNex.Client.Image
{
    /// <summary>
    /// Thumbnail and subject name of one image; its DataContext is an OrderImagePreviewModel.
    /// </summary>
    public partial class ImagePreview
    {
        /// <summary>
        /// Raised with this control when the preview is clicked.
        /// </summary>
        public event Action<object> Click;

        public ImagePreview()
        {
            InitializeComponent();
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Click?.Invoke(this);
        }
    }
}
