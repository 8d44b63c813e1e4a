/*
 * Touches star images "imageN" of Rating and RatingSmall and reads which overlays "imageNg" are
 * visible. Each control sits in a StackPanel that records whether the touch went past it, and the
 * order of the entries shows which event came first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Gartenor.Controls;
using Xunit;

namespace Gartenor.Controls.Tests
{
    public class RatingTests
    {
        private static void Touch(FrameworkElement control, int n)
        {
            ((Image)control.FindName("image" + n)).RaiseManipulationStarted();
        }

        private static int[] Shown(FrameworkElement control)
        {
            return Enumerable.Range(0, 10).Where(n => ((Image)control.FindName("image" + n + "g")).Visibility == Visibility.Visible).ToArray();
        }

        /// <summary>
        /// Adding the control makes the panel its Parent, so the stub routes the touch on to the
        /// panel unless the control marks it handled.
        /// </summary>
        private static StackPanel Hold(FrameworkElement control, List<string> reached)
        {
            StackPanel panel = new StackPanel();
            panel.Children.Add(control);
            panel.ManipulationStarted += (sender, e) => reached.Add("panel");
            return panel;
        }

        [Fact]
        public void TouchSetsRateAndShowsOverlaysUpToIt()
        {
            Rating rating = new Rating();
            List<string> reached = new List<string>();
            Hold(rating, reached);
            rating.OnChange += (sender, e) => reached.Add("change " + rating.Rate);

            Touch(rating, 3);
            Assert.Equal(3, rating.Rate);
            Assert.Equal(new[] { 0, 1, 2, 3 }, Shown(rating));
            // The change comes before the panel entry, and the panel is reached, so Rating does
            // not handle the touch.
            Assert.Equal(new[] { "change 3", "panel" }, reached);

            rating.ReadOnly = true;
            Touch(rating, 7);
            Assert.Equal(3, rating.Rate);
            // Under ReadOnly a touch is ignored but still bubbles, while setting Rate in code
            // updates the overlays and raises OnChange.
            rating.Rate = 5;
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, Shown(rating));
            Assert.Equal(new[] { "change 3", "panel", "panel", "change 5" }, reached);
        }

        [Fact]
        public void RatingSmallRaisesRateChangedOnlyOnChangeAndHandlesTheTouch()
        {
            RatingSmall rating = new RatingSmall();
            List<string> reached = new List<string>();
            Hold(rating, reached);
            rating.OnChange += (sender, e) => reached.Add("change");
            rating.RateChanged += (sender, e) => reached.Add("rate " + e.OldValue + " to " + e.NewValue);

            Touch(rating, 4);
            Assert.Equal(4, rating.Rate);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Shown(rating));
            // OnChange is raised on both sides of RateChanged, and the panel is never reached, so
            // RatingSmall handles the touch.
            Assert.Equal(new[] { "change", "rate 0 to 4", "change" }, reached);

            reached.Clear();
            // Touching the same star again raises OnChange alone, because RateChanged needs a new
            // value.
            Touch(rating, 4);
            Assert.Equal(new[] { "change" }, reached);

            rating.ReadOnly = true;
            // Under ReadOnly, RatingSmall leaves the touch unhandled, so it reaches the panel.
            Touch(rating, 1);
            Assert.Equal(4, rating.Rate);
            Assert.Equal(new[] { "change", "panel" }, reached);
        }
    }
}
