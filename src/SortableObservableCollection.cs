using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace Gartenor.Controls
{
    /// <summary>
    /// Sorting the underlying list directly avoids raising one move event per item. Listeners get a
    /// single Reset event instead.
    /// </summary>
    public class SortableObservableCollection<T> : ObservableCollection<T>
  {

    /// <summary> 
    /// Sorts items in Observable Collection using the default comparer 
    /// </summary> 
    public void Sort()
    {
      // A null comparer makes List<T>.Sort use Comparer<T>.Default.
      this.Sort(0, Count, null);
    }

    /// <summary> 
    /// Sorts items within Observable Collection using the comparer given 
    /// </summary> 
    /// <param name="comparer">Type of comparison to execute.</param> 
    public void Sort(IComparer<T> comparer)
    {
      this.Sort(0, Count, comparer);
    }

    /// <summary> 
    /// Sorts items within Observable Collection in the given range and the comparer given 
    /// </summary> 
    /// <param name="index">Starting index to begin sort operation</param> 
    /// <param name="count">number of items to sort</param> 
    /// <param name="comparer">Type of comparison to execute.</param> 
    public void Sort(int index, int count, IComparer<T> comparer)
    {
      (Items as List<T>).Sort(index, count, comparer);
      // The list was reordered without per-item notifications, so bound views must reload
      // everything. Index and count follow the List<T>.Sort range rules.
      this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary> 
    /// Sorts items within Observable Collection using Lambda expressions 
    /// </summary> 
    /// <param name="comparison">comparison method</param> 
    public void Sort(Comparison<T> comparison)
    {
      (Items as List<T>).Sort(comparison);
      // This relies on Items being a List<T>, as it is for a collection built with the default
      // constructor.
      this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
  }
}
