using System;
using System.Collections.Generic;

namespace RENVOTEC.Crawler.API.Utils
{
	/// <summary>
	/// Extends <see cref="List&lt;T>"/>. Notifies listeners of changes in list
	/// </summary>
	[Serializable]
	public class ListEx<T> : List<T>
	{
		internal object tag = null;

		/// <summary>
		/// Occurs when list is changed.
		/// </summary>
		public event EventHandler Changed;
		internal void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
		/// <summary>
		/// List add, remove, insert, clear event handler
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ListEx&lt;T>.ListExItemEventArgs&lt;T1>"/> instance containing the event data.</param>
		public delegate void ListExItemEventHandler(object sender, ListExItemEventArgs<T> e);

		/// <summary>
		/// Occurs when list item is added.
		/// </summary>
		public event ListExItemEventHandler Added;
		internal void OnAdded(T item)
		{
			if (Added != null)
				Added(this, new ListExItemEventArgs<T>(item));
		}


		/// <summary>
		/// Occurs when list item is removed.
		/// </summary>
		public event ListExItemEventHandler Removed;
		internal void OnRemoved(T item)
		{
			if (Removed != null)
				Removed(this, new ListExItemEventArgs<T>(item));
		}

		/// <summary>
		/// Adds an object to the end of the <see cref="List;T&gt;"/>.
		/// </summary>
		/// <param name="item">The object to be added to the end of the <see cref="List;T&gt;"/>. The value can be null for reference types.</param>
		public void Add(T item)
		{
			// These methods hide List<T> members rather than override them. Calls through a
			// List<T> or interface reference reach the base and raise no events. The base call
			// runs first, so handlers already see the item in the list.
			base.Add(item);
			OnAdded(item);
			OnChanged();
		}

		/// <summary>
		/// Inserts an element into the <see cref="System.Collections.Generic.List;T&gt;"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
		/// <param name="item">The object to insert. The value can be null for reference types.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0.
		///  -or-        
		/// <paramref name="index"/> is greater than <see cref="List`1.Count"/>.</exception>
		/// <exception cref="System.InvalidOperationException">This <see cref="List`1"/> instance is read-only.</exception>
		public void Insert(int index, T item)
		{
			base.Insert(index, item);
			OnAdded(item);
			OnChanged();
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="List;T&gt;"/>.
		/// </summary>
		/// <param name="item">The object to remove from the <see cref="List;T&gt;"/>. The value can be null for reference types.</param>
		public void Remove(T item)
		{
			// Removing an item that is not in the list raises neither Removed nor Changed.
			if (!base.Remove(item)) return;
			OnRemoved(item);
			OnChanged();
		}

		/// <summary>
		/// Removes the element at a specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"> <paramref name="index"/> is less than 0. -or- <paramref name="index"/> is equal to or greater than <see cref="System.Collections.ObjectModel.Collection&lt;T&gt;.Count"/>. </exception>
		public void RemoveAt(int index)
		{
			// The item is read before removal because the index no longer points to it afterwards.
			// An invalid index throws here, before any event is raised.
			var removedItem = base[index];
			base.RemoveAt(index);
			OnRemoved(removedItem);
			OnChanged();
		}

		/// <summary>
		/// Removes all elements from the <see cref="List;T&gt;"/>.
		/// </summary>
		public void Clear()
		{
			// A snapshot is taken so Removed can be raised for every item. Handlers run after the
			// list is already empty. Changed is raised once, even when nothing was removed.
			T[] removedItems = ToArray();
			base.Clear();
			foreach (T removedItem in removedItems)
			{
				OnRemoved(removedItem);
			}
			OnChanged();
		}

		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		/// <value>
		/// The tag.
		/// </value>
		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		/// <summary>
		/// List add,remove,insert and clear event arguments. It contains list item
		/// </summary>
		public class ListExItemEventArgs<T1> : EventArgs
		{
			private T1 item;

			/// <summary>
			/// Initializes a new instance of the <see cref="ListEx&lt;T>.ListExItemEventArgs&lt;T1>"/> class.
			/// </summary>
			/// <param name="item">The item.</param>
			public ListExItemEventArgs(T1 item)
			{
				this.item = item;
			}
			/// <summary>
			/// Gets the item.
			/// </summary>
			/// <value>The item.</value>
			public T1 Item
			{
				get { return item; }
			}
		}
	}
}
