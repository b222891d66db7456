/*
 * Loading scene: Start fits the background, shows a random tip, clears global data and frees
 * memory. The first Update then starts the async load of the scene in BaseGame.loadState, once.
 */
using UnityEngine;
using System;

public class Loading_Control : MonoBehaviour {

    public UIRoot   root;
    public Camera   camera;
    public UILabel  label_tip;
    public UISprite back_img;

	// Use this for initialization
    void Start () {
        float _ratio = (float)Screen.height/(float)Screen.width;
        // A height/width ratio near 0.75 (a 4:3 landscape screen) stretches the background height
        // to 620.
        if( _ratio >= 0.745f && _ratio <= 0.755f ) {
            back_img.transform.localScale = new Vector3( back_img.transform.localScale.x, 620, 1);
        }
        Util_Setting.Set_GuiStting( root, camera );
        // Tip ids 131 to 164, since the integer upper bound is excluded.
        label_tip.text = Text_Game.text[(TEXT_DEF)UnityEngine.Random.Range( 131, 165 )];
        Util_Game.Set_LoadingImg( true );
        BaseGame.clearGlobalData();
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        BaseGame.isLoadActive = true;
	}

    void OnDestroy() {
    }

    void OnLevelWasLoaded(int level) {
    }

	// Update is called once per frame
	void Update () {
        if( BaseGame.isLoadActive ) {
            // Cleared before loading so the async load starts only once.
            BaseGame.isLoadActive = false;
            Application.LoadLevelAsync( (int)BaseGame.loadState );
        }
	}
}
