/*
 * A text-mesh cursor. It follows the BuiItem color, replaces and commits its text in Setup, and
 * Locate moves it on a fixed 36-unit grid in world space from where it stood at Start.
 */
using UnityEngine;

/**
 * BuiItemTextCursol
 */
public class BuiItemTextCursol : BuiItem
{
	public tk2dTextMesh textmesh;
	
	public	int	row = 1;
	public	int column = 1;
	
	Vector3	initPos;
	
	void Start()
	{	
		textmesh = GetComponent<tk2dTextMesh>();
		textmesh.color = Initialize(textmesh.color);
		
		initPos = transform.position;
	}

	void Update()
	{
		textmesh.color = color;
	}
	
	public void Setup(string m) 
	{
		textmesh.text = m;
		textmesh.Commit();
	}
	
	public	void	Locate(int x, int y)
	{
		// The step is a fixed 36 units rather than the UI font size; Locate(2, 1) puts it at (72,
		// -36) from its start position.
		Vector3	p = initPos + new Vector3(x, -y, 0f) * 36;
		transform.position = p;
	}
}
