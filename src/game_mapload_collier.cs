/*
 * Scrolls a marker left at game speed. Outside tutorials, once its x drops below 4 it asks board
 * control for more map data. The flag around that call makes any nested Move_Block call a no-op.
 */
using UnityEngine;

public class game_mapload_collier : MonoBehaviour {

	private bool m_isActiveRoad;
	private Transform myTransform;

	// Use this for initialization
	void Start () {
		 myTransform = transform;
	}
	
	public void Set_Position(Vector3 _pos){
		if(myTransform == null){
			myTransform = transform;
		}
		myTransform.position = _pos;
	}

	private float _posx;
	public void Move_Block(){
		if(m_isActiveRoad == false){
			_posx = -BaseGame.gamespeed;

			myTransform.Translate(_posx,0,0);
						
			if(transform.position.x < 4.0f){
				//mapdata add
				if(BaseGame.isTutorial == false){
					m_isActiveRoad = true;
					BaseGame.boardcontrol.Add_MapData();
					m_isActiveRoad = false;
				}
			}
		
		}
	}


}
