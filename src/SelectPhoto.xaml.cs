/*
 * Lets the user pick a photo from either the camera or the phone's photo library, through two
 * launcher tasks that share one completion handler. A tap on either image sets a guard flag and
 * shows its task. On success the handler saves the photo under a time-based file name, stores the
 * resulting bitmap and name, sets SelectOK and raises OnPhotoSelected. The caller then reads
 * PictureImg, PathFoto and SelectOK.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Tasks;

namespace Gartenor.Controls
{
    public partial class SelectPhoto : UserControl
    {
        private string pathFoto;
        private WriteableBitmap pictureImg;
        private bool selectOK = false;

        public bool SelectOK
        {
            get { return selectOK; }
        }

        public string PathFoto
        {
            get { return pathFoto; }
        }

        public WriteableBitmap PictureImg
        {
            get { return pictureImg; }
        }

        public event RoutedEventHandler OnPhotoSelected;

        public void SetText(string TextCamera, string TextMedia)
        {
            txtCamera.Text = TextCamera;
            txtMedia.Text = TextMedia;
        }

        CameraCaptureTask camera = new CameraCaptureTask();
        PhotoChooserTask choose = new PhotoChooserTask();
        /// <summary>
        /// Each guard flag is set when its task is shown and cleared when any task completes, so
        /// repeated taps while a task is open do not show it again.
        /// </summary>
        bool CameraClicked = false;
        bool ImgClicked = false;

        public SelectPhoto()
        {
            InitializeComponent();
            camera.Completed += new EventHandler<PhotoResult>(OnPhotoTaskCompleted);
            choose.Completed += new EventHandler<PhotoResult>(OnPhotoTaskCompleted);
        }

        private void OnPhotoTaskCompleted(object sender, PhotoResult args)
        {
            // On cancel or failure only SelectOK is cleared, and PathFoto and PictureImg keep the
            // values from the previous photo.
            if (args.TaskResult == TaskResult.OK)
            {
                // Month, day, hour, minute and second, zero-padded, then the milliseconds. For
                // example, 5 March at 14:07:09.045 gives "0305140709_045_ANT.jpg".
                string fileName = DateTime.Now.ToString("MMddHHmmss_fff") + "_ANT.jpg";
                // CameraClicked is still set here when the camera started the task, because the
                // flags are cleared only after this block. It is passed along with the photo
                // stream.
                pictureImg = Utility.SaveImage(fileName, args.ChosenPhoto, CameraClicked);
                pathFoto = fileName;
                selectOK = true;
                if (OnPhotoSelected != null) OnPhotoSelected(this, new RoutedEventArgs());
            }
            else selectOK = false;

            CameraClicked = false;
            ImgClicked = false;


        }

        private void imageCamera_ManipulationStarted(object sender, System.Windows.Input.ManipulationStartedEventArgs e)
        {
            ImgClicked = false;
            if (!CameraClicked)
            {
                CameraClicked = true;
                camera.Show();
            }
            e.Handled = true;
        }

        private void imagePhoto_ManipulationStarted(object sender, System.Windows.Input.ManipulationStartedEventArgs e)
        {
            CameraClicked = false;
            if (!ImgClicked)
            {
                ImgClicked = true;
                // Hides the chooser's own camera option, so the camera can be reached only through
                // the other image.
                choose.ShowCamera = false;
                choose.Show();
            }
            e.Handled = true;
        }

    }
}
