namespace VelviNex.Client.Image
{
    /// <summary>
    /// Thumbnail and subject name of one image; its DataContext is an OrderImagePreviewModel.
    /// </summary>
    public partial class ImagePreview
    {
        public ImagePreview()
        {
            InitializeComponent();
        }
    }
}
