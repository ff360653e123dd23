/*
 * Holds the shared touch state that TouchController sets on press and release.
 */
using UnityEngine;

public class TouchManager : Singleton<TouchManager> {
	
	public bool canTouch=false;
	public int touchVal=0;
	
}
