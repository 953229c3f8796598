/*
 * Drives the renderer's material color from the BuiItem color each frame, starting from the
 * material's own color.
 */
using UnityEngine;

/**
 * BuiItemMap
 */
public class BuiItemMap : BuiItem
{
	Material mat;
	
	void Awake()
	{
		mat = GetComponent<Renderer>().material;
		mat.color = Initialize(mat.color);
	}
	
	void Update()
	{
		mat.color = color;
	}
}
