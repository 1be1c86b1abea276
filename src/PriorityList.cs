/*
 * Keeps items in two parallel lists sorted by ascending priority, so index 0 holds the lowest
 * number.
 */
using UnityEngine;
using System.Collections.Generic;

public class PriorityList<T> {
	private List<int> priorities = new List<int>();
	private List<T> items = new List<T>();
	
	public PriorityList() {
	}
	
	public int IndexOf( T item) {
		return items.IndexOf( item);
	}
	
	public int PriorityOf( T item) {
		return priorities[ items.IndexOf( item)];
	}
	
	public void Add( int priority, T item) {
		int i = 0;
		
		// Stops at the first larger priority, so equal priorities keep insertion order. For
		// example, adding 5 to [1,5,5,9] inserts at index 3.
		for (; i < priorities.Count; i++) {
			if (priorities[ i] > priority)
				break;
		}
		
		priorities.Insert( i, priority);
		items.Insert( i, item);
	}
	
	/// <summary>
	/// Removes only the first match. An absent item gives index -1, and RemoveAt then throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void Remove( T item) {
		int i = items.IndexOf( item);
		
		items.RemoveAt( i);
		priorities.RemoveAt( i);
	}
	
	public T this[ int index] {
		get { return items[ index]; }
	}
	
	public int Count {
		get { return items.Count; }
	}
	
	public List<T> getItems()
	{ return items;}
}
