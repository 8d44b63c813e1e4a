/*
 * Checks that every Sort overload of SortableObservableCollection reorders the items in place and
 * raises exactly one CollectionChanged, a Reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Gartenor.Controls;
using Xunit;

namespace Gartenor.Controls.Tests
{
    public class SortableObservableCollectionTests
    {
        private static void AssertSorts(Action<SortableObservableCollection<int>> sort, params int[] expected)
        {
            SortableObservableCollection<int> items = new SortableObservableCollection<int> { 3, 1, 4, 2 };
            List<NotifyCollectionChangedAction> events = new List<NotifyCollectionChangedAction>();
            // Attached after the initializer's adds, so only the sort's events are recorded.
            items.CollectionChanged += (sender, e) => events.Add(e.Action);
            sort(items);
            Assert.Equal(expected, items);
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, events);
        }

        [Fact]
        public void EachSortReordersAndRaisesOneReset()
        {
            AssertSorts(items => items.Sort(), 1, 2, 3, 4);
            AssertSorts(items => items.Sort(Comparer<int>.Create((a, b) => b.CompareTo(a))), 4, 3, 2, 1);
            // Sorts only indexes 2 and 3, with a null comparer taking the default order: {3, 1, 4,
            // 2} becomes {3, 1, 2, 4}.
            AssertSorts(items => items.Sort(2, 2, null), 3, 1, 2, 4);
            AssertSorts(items => items.Sort((a, b) => b.CompareTo(a)), 4, 3, 2, 1);
        }
    }
}
