/*
 * A rating display built from ten images, image0g to image9g, whose visibility shows an integer
 * rate. Both the Rate setter and a tap on an image store the value in the rate field and then call
 * VisRate. VisRate shows each image up to that value, hides the rest and raises OnChange. ReadOnly
 * blocks only taps, so code can still set Rate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Gartenor.Controls
{
    public partial class Rating : UserControl
    {
        public Rating()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised at the end of every VisRate call, so both code and taps notify listeners, even
        /// when the new value equals the old one.
        /// </summary>
        public event RoutedEventHandler OnChange;

        private int rate = 0;

        private bool readOnly = false;
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
            }
        }

        public int Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                VisRate();
            }
        }

        private void VisRate()
        {
            // Image k is shown when rate is at least k: a rate of 3 shows image0g to image3g and
            // collapses image4g to image9g. image0g stays visible for any rate of zero or more,
            // and a negative rate hides all ten.
            if (rate >= 0) image0g.Visibility = System.Windows.Visibility.Visible; else image0g.Visibility = System.Windows.Visibility.Collapsed;
            if (rate >= 1) image1g.Visibility = System.Windows.Visibility.Visible; else image1g.Visibility = System.Windows.Visibility.Collapsed;
            if (rate >= 2) image2g.Visibility = System.Windows.Visibility.Visible; else image2g.Visibility = System.Windows.Visibility.Collapsed;
            if (rate >= 3) image3g.Visibility = System.Windows.Visibility.Visible; else image3g.Visibility = System.Windows.Visibility.Collapsed;
            if (rate >= 4) image4g.Visibility = System.Windows.Visibility.Visible; else image4g.Visibility = System.Windows.Visibility.Collapsed;
            if (rate >= 5) image5g.Visibility = System.Windows.Visibility.Visible; else image5g.Visibility = System.Windows.Visibility.Collapsed;
            if (rate >= 6) image6g.Visibility = System.Windows.Visibility.Visible; else image6g.Visibility = System.Windows.Visibility.Collapsed;
            if (rate >= 7) image7g.Visibility = System.Windows.Visibility.Visible; else image7g.Visibility = System.Windows.Visibility.Collapsed;
            if (rate >= 8) image8g.Visibility = System.Windows.Visibility.Visible; else image8g.Visibility = System.Windows.Visibility.Collapsed;
            if (rate >= 9) image9g.Visibility = System.Windows.Visibility.Visible; else image9g.Visibility = System.Windows.Visibility.Collapsed;

            if (OnChange != null) OnChange(this, new RoutedEventArgs());
        }

        private void image0_ManipulationStarted(object sender, System.Windows.Input.ManipulationStartedEventArgs e)
        {
            if (readOnly) return;

            Image i = sender as Image;
            // The tapped image's Tag holds the value it stands for. The value is written to the
            // field directly, bypassing the setter, so VisRate has to be called here.
            rate = Convert.ToInt32(i.Tag);
            VisRate();
        }

    }
}
