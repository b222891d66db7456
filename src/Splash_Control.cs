/*
 * Sets up the GUI root and camera, then loads scene index 1 asynchronously one second later.
 */
using UnityEngine;

public class Splash_Control : MonoBehaviour {
	public UIRoot root;
	public Camera camera;
	void Awake(){

	}
	// Use this for initialization
	void Start () {
		Util_Setting.Set_GuiStting(root, camera);
		Invoke("Set_NextScene2",1f);
	}

	void Set_NextScene2(){
		Application.LoadLevelAsync(1);
	}
}
