/*
 * When hideOnTouchEnded is set, tints the GUITexture each frame: visibleColor while the pointer is
 * over it, hiddenColor otherwise. Falls back to this object's GUITexture when none is assigned.
 */
using UnityEngine;

public class HideUnhide: MonoBehaviour {
	
	public GUITexture guiTexture; 
	public bool hideOnTouchEnded;
	public Color hiddenColor; 
    public Color visibleColor; 
	
	void Start(){
		if (!guiTexture){
			guiTexture = (GUITexture)GetComponent("GUITexture");
		}
	}
	
	void Update(){
		if (hideOnTouchEnded){
			if (guiTexture.HitTest(new Vector3(Input.mousePosition.x,Input.mousePosition.y,Input.mousePosition.z))){
				guiTexture.color = visibleColor;
			}else{
				guiTexture.color = hiddenColor;
			}
		}
	}
}
