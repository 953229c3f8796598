using UnityEngine;

public class BuiItemMove : BuiItem {
	public	Vector3	fadePos;
	
	Vector3	initPos;
	
	// Use this for initialization
	void Awake()
	{
		// Initialize is used here only to start the fade, and this item uses no color.
		Initialize(Color.white);
		initPos = transform.localPosition;
		// fadePos is set in the inspector as an offset and becomes absolute here. At fade 0 the
		// item is at that offset, and at fade 1 it is at its start position.
		fadePos += initPos;
	}
	
	// Update is called once per frame
	void Update()
	{
		transform.localPosition = Vector3.Lerp(fadePos, initPos, fade);
	}
}
