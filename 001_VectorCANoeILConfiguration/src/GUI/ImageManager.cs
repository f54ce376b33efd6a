using DevExpress.Utils;
using Vector.CANoe.ILConfiguration.Properties;

namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// The images shown beside enum values.
    /// </summary>
    internal static class ImageManager
    {
        private static ImageCollection sendTypeImages;

        /// <summary>
        /// An image per DisplayImage index, from ImgEnabled (0) to SendTypeCyclicIfActiveFast (8),
        /// loaded on first use.
        /// </summary>
        public static ImageCollection GetSendTypeImages()
        {
            if (sendTypeImages == null)
            {
                sendTypeImages = new ImageCollection();
                for (DisplayImage image = DisplayImage.ImgEnabled; image < DisplayImage.LastImageEntry; image++)
                {
                    sendTypeImages.Images.Add((System.Drawing.Image)Resources.ResourceManager.GetObject(image.ToString(), Resources.Culture));
                }
            }
            return sendTypeImages;
        }
    }
}
