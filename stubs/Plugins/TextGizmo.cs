// Replacement for the gizmo label add-on (TextGizmo): records the labels instead of drawing them in the editor.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Labels drawn from OnDrawGizmos; here they are kept in a list.</summary>
public static class TextGizmo
{
	const int Keep = 100;

	/// <summary>The last labels drawn (at most 100), oldest first: position and text.</summary>
	public static readonly List<KeyValuePair<Vector3, string>> Labels = new List<KeyValuePair<Vector3, string>>();

	/// <summary>Records a label at that world position.</summary>
	public static void Draw(Vector3 position, string text)
	{
		Labels.Add(new KeyValuePair<Vector3, string>(position, text));
		if (Labels.Count > Keep) Labels.RemoveAt(0);
	}
}
