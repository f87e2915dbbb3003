/*
 * A string-keyed store of arbitrary values that are typed when read. Set rejects null or empty
 * keys and null values. Get casts the stored object to T and returns default(T) for a missing key.
 * Enumerating the store yields its keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ContextData : IEnumerable<string>
{
	private IDictionary<string, object>
		dict = new Dictionary<string, object>();


	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}


	public void Set<T>(string key, T value)
	{
		if (string.IsNullOrEmpty(key))
		{
			throw new ArgumentException("Argument can not be null or empty", "key");
		}

		if (value == null)
		{
			throw new ArgumentNullException("value");
		}

		dict[key] = value;
	}


	public T Get<T>(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			throw new ArgumentException("Argument can not be null or empty", "key");
		}

		object value;

		if (dict.TryGetValue(key, out value))
		{
			// A value stored as a different type throws InvalidCastException here; for example,
			// Set("n", 5) followed by Get<string>("n") fails.
			return (T)value;
		}

		return default(T);
	}


	public bool HasKey(string key)
	{
		if (dict.ContainsKey(key))
		{
			return true;
		}

		return false;
	}


	public void Clear()
	{
		dict.Clear();
	}


	public void Remove(string key)
	{
		if (dict.ContainsKey(key))
		{
			dict.Remove(key);
		}
	}


	public IEnumerator<string> GetEnumerator()
	{
		return dict.Keys.GetEnumerator();
	}
}
