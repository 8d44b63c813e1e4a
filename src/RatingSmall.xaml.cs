/*
 * The same ten-image rating display as Rating, except that Rate is a dependency property, so it
 * can be bound and its changes come in through a property callback. When the value changes, the
 * instance OnRateChanged redraws through VisRate and raises RateChanged with the old and new
 * values. VisRate itself raises OnChange. Unless ReadOnly is set, a tap on an image assigns Rate
 * from that image's Tag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Gartenor.Controls
{
    public partial class RatingSmall : UserControl
    {
        private bool readOnly = false;
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
            }
        }

        /// <summary>
        /// The callback runs only when the stored value actually changes, so setting Rate to its
        /// current value neither redraws nor raises RateChanged.
        /// </summary>
        public static readonly DependencyProperty RateProperty = DependencyProperty.Register("Rate", typeof(int), typeof(RatingSmall), new PropertyMetadata(OnRateChanged));

        /// <summary>
        /// The property system requires this static callback. It casts the owner back to
        /// RatingSmall and passes the boxed old and new ints on to the overridable instance method.
        /// </summary>
        private static void OnRateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            (obj as RatingSmall).OnRateChanged((int)args.OldValue, (int)args.NewValue);
        }

        protected virtual void OnRateChanged(int oldValue, int newValue)
        {
            VisRate();
            if (RateChanged != null) RateChanged(this, new RoutedPropertyChangedEventArgs<int>(oldValue, newValue));
        }

        public int Rate
        {
            get { return (int)GetValue(RateProperty); }
            set
            {
                SetValue(RateProperty, value);
            }
        }


        private void VisRate()
        {
            // Image k is visible when Rate is at least k, so a Rate of 0 leaves only image0g
            // visible.
            if (Rate >= 0) image0g.Visibility = System.Windows.Visibility.Visible; else image0g.Visibility = System.Windows.Visibility.Collapsed;
            if (Rate >= 1) image1g.Visibility = System.Windows.Visibility.Visible; else image1g.Visibility = System.Windows.Visibility.Collapsed;
            if (Rate >= 2) image2g.Visibility = System.Windows.Visibility.Visible; else image2g.Visibility = System.Windows.Visibility.Collapsed;
            if (Rate >= 3) image3g.Visibility = System.Windows.Visibility.Visible; else image3g.Visibility = System.Windows.Visibility.Collapsed;
            if (Rate >= 4) image4g.Visibility = System.Windows.Visibility.Visible; else image4g.Visibility = System.Windows.Visibility.Collapsed;
            if (Rate >= 5) image5g.Visibility = System.Windows.Visibility.Visible; else image5g.Visibility = System.Windows.Visibility.Collapsed;
            if (Rate >= 6) image6g.Visibility = System.Windows.Visibility.Visible; else image6g.Visibility = System.Windows.Visibility.Collapsed;
            if (Rate >= 7) image7g.Visibility = System.Windows.Visibility.Visible; else image7g.Visibility = System.Windows.Visibility.Collapsed;
            if (Rate >= 8) image8g.Visibility = System.Windows.Visibility.Visible; else image8g.Visibility = System.Windows.Visibility.Collapsed;
            if (Rate >= 9) image9g.Visibility = System.Windows.Visibility.Visible; else image9g.Visibility = System.Windows.Visibility.Collapsed;

            if (OnChange != null) OnChange(this, new RoutedEventArgs());
        }

        private void image0_ManipulationStarted(object sender, System.Windows.Input.ManipulationStartedEventArgs e)
        {
            if (readOnly) return;

            Image i = sender as Image;
            Rate = Convert.ToInt32(i.Tag);
            // Redraws even when the tapped value equals the current Rate, because the property
            // callback does not run in that case. As a result, every accepted tap raises OnChange.
            // Setting Handled keeps the manipulation from also reaching parent elements.
            VisRate();
            e.Handled = true;
        }

        public event RoutedEventHandler OnChange;
        public event RoutedPropertyChangedEventHandler<int> RateChanged;
                
        public RatingSmall()
        {
            InitializeComponent();
        }
       

    }
}
