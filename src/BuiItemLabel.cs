/*
 * Starts the BuiItem color from the text mesh's color and copies that color back every frame;
 * Setup replaces the text and commits it so tk2d rebuilds the mesh.
 */
using UnityEngine;

/**
 * BuiItemLabel
 */
[RequireComponent(typeof(tk2dTextMesh))]
[AddComponentMenu("BUI/BuiItemLabel")]
public class BuiItemLabel : BuiItem
{
	tk2dTextMesh textmesh;
	
	void Awake()
	{	
		textmesh = GetComponent<tk2dTextMesh>();
		textmesh.color = Initialize(textmesh.color);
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
}
