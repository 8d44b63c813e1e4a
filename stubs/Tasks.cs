// Stands in for the Windows Phone 8 platform: its camera and photo picker (Microsoft.Phone.Tasks).
// The settings PHONE_CAMERA_PHOTO and PHONE_CHOSEN_PHOTO name the picture file that the user takes
// or picks; unset, or naming no file, the user backs out.
using System;
using System.IO;

namespace Microsoft.Phone.Tasks
{
    public enum TaskResult { None, OK, Cancel }

    public class PhotoResult : EventArgs
    {
        public PhotoResult(TaskResult taskResult, Stream chosenPhoto)
        {
            TaskResult = taskResult;
            ChosenPhoto = chosenPhoto;
        }

        public TaskResult TaskResult { get; private set; }
        public Stream ChosenPhoto { get; private set; }
    }

    public abstract class PhotoTask
    {
        private readonly string setting;

        internal PhotoTask(string setting)
        {
            this.setting = setting;
        }

        public event EventHandler<PhotoResult> Completed;

        /// <summary>Completes at once, with the photo of the setting or as cancelled.</summary>
        public void Show()
        {
            string path = Environment.GetEnvironmentVariable(setting);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                if (Completed != null) Completed(this, new PhotoResult(TaskResult.Cancel, null));
                return;
            }
            using (FileStream photo = File.OpenRead(path))
            {
                if (Completed != null) Completed(this, new PhotoResult(TaskResult.OK, photo));
            }
        }
    }

    public class CameraCaptureTask : PhotoTask
    {
        public CameraCaptureTask() : base("PHONE_CAMERA_PHOTO")
        {
        }
    }

    public class PhotoChooserTask : PhotoTask
    {
        public PhotoChooserTask() : base("PHONE_CHOSEN_PHOTO")
        {
        }

        public bool ShowCamera { get; set; }
    }
}
