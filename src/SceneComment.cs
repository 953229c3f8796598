/*
 * Holds an editor note, a kind and some text, on an object; it draws nothing.
 */
using UnityEngine;

public class SceneComment : MonoBehaviour {
	public enum SceneCommentType{
		label	= 0,
		comment	= 1,
		todo	= 2,
	}

	public SceneCommentType scType;
	[TextArea(3, 5)]
	public string txt = string.Empty;

	void OnDrawGizmos(){
	}
}
