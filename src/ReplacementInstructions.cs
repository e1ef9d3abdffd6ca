using System.Collections.Generic;

/// <summary>
/// Maps placeholder text to its replacement. sendMessage applies it with plain string replacement,
/// not pattern matching.
/// </summary>
public class ReplacementInstructions{

	private Dictionary<string, string> _replacements;

	/// <summary>
	/// Combination of Replacements
	/// </summary>
	public ReplacementInstructions()
	{
		_replacements = new Dictionary<string, string>();
	}

	/// <summary>
	/// Constructor with one
	/// </summary>
	/// <param name="key">Replacement key.</param>
	/// <param name="replacement">Replacement value.</param>
	public ReplacementInstructions(string key, string replacement){
		_replacements = new Dictionary<string, string> ();
		// Dictionary.Add throws on a null key.
		_replacements.Add (key, replacement);
	}

	/// <summary>
	/// Add the specified key and replacement value.
	/// </summary>
	/// <param name="key">Replacement key.</param>
	/// <param name="replacement">Replacement value.</param>
	public void add(string key, string replacement)
	{
		// Add throws on a duplicate or null key, so each placeholder is added once. Remove it
		// first to change its value.
		_replacements.Add (key, replacement);
	}

	/// <summary>
	/// Remove the specified key.
	/// </summary>
	/// <param name="key">Replacement key.</param>
	public void remove(string key)
	{
		// Removing a key that is not present does nothing.
		_replacements.Remove (key);
	}

	/// <summary>
	/// Contains the specified key.
	/// </summary>
	/// <returns><c>true</c>, if contains key, <c>false</c> otherwise.</returns>
	/// <param name="key">Replacement key.</param>
	public bool containsKey(string key)
	{
		return _replacements.ContainsKey (key);
	}

	/// <summary>
	/// Check if a certain replacement value is used.
	/// </summary>
	/// <returns><c>true</c>, if replacement is contained, <c>false</c> otherwise.</returns>
	/// <param name="replacement">Replacement value.</param>
	public bool containsReplacement(string replacement)
	{
		return _replacements.ContainsValue (replacement);
	}

	/// <summary>
	/// Get the replacement value by key.
	/// </summary>
	/// <returns>Replacement value.</returns>
	/// <param name="key">Replacement key.</param>
	public string getReplacement(string key)
	{
		// A missing key throws KeyNotFoundException, so check containsKey first.
		return _replacements [key];
	}

	/// <summary>
	/// Get all replacements.
	/// </summary>
	/// <returns>Dictionary with containing all replacements and their keys.</returns>
	public Dictionary<string, string> getAllReplacements()
	{
		// This is the live dictionary, not a copy, so changes made through it show up in this
		// instance.
		return _replacements;
	}
}
