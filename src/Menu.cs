/*
 * Base menu: Initialize gathers every Bui component on this object and under it and initializes
 * each one; Setup gives focus, and Terminate drops focus and stops all coroutines.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu : BuMonoBehaviour {
	[HideInInspector] public bool Ffocus = false;

	/// list of sub containers
	[HideInInspector] public List<Bui> guiContainers;
	
	public virtual void Initialize () {
		foreach ( Bui c  in this.GetComponentsInChildren<Bui>() ) {
			AddContainer ( c );
		}
	}
	
	public void AddContainer ( Bui ct ) {
		// Appends without a duplicate check, so a second Initialize adds and initializes each
		// container again.
		this.guiContainers.Add ( ct );
		ct.Initialize ();
	}

	public virtual void Terminate () {
		this.Ffocus = false;
		StopAllCoroutines ();
	}
	
	public void FocusOn () {
		this.Ffocus = true;
	}
	
	public void FocusOff () {
		this.Ffocus = false;
	}
	
	public virtual void Setup(){
		this.FocusOn ();
	}
}
