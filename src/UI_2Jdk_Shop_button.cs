/*
 * Both Unity hooks are empty, so the component does nothing each frame.
 */
using UnityEngine;

public class UI_2Jdk_Shop_button : MonoBehaviour {


	void Start(){


	}

	void Update(){
	

	}
}
