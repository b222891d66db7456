/*
 * Shows in-game feedback on the UI: floating "+score" labels, a random judgment word sprite and a
 * speed-up banner, and it switches character effect objects on and off. Local_Start registers the
 * component in BaseGame.effectfont and drops the cached label and word sprite, so the next
 * Init_Effect finds them again by name. Init_Effect must run before any Set_ method, because each
 * of them dereferences objects found there. Score labels form a ring of five that is reused in
 * turn through effect_index. World positions are turned into screen pixels with main_camera,
 * shifted, and turned back into UI space with gui_camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class effect_font : MonoBehaviour{

	/// <summary>
	/// Together with m_saveEffect, records which character effect Set_ChrEffect last turned on, so
	/// that the next call can turn it off.
	/// </summary>
	private bool m_isActiveEffect;
	private CHR_EFFECT m_saveEffect;
	/// <summary>
	/// Filled in Init_Effect and indexed by the integer value of a CHR_EFFECT.
	/// </summary>
	private List<GameObject> m_effect;

	/// <summary>
	/// Slot in scoreList that the next score uses; it wraps to 0 after effect_Maxindex-1.
	/// </summary>
	private int effect_index;
	private int effect_Maxindex;

	private List<UILabel> scoreList;    

	private UISprite speed_sprite;

	private EFFECT_FONT m_fonttype;
	private UISprite font_text_sprite;

	public Camera main_camera;
	public Camera gui_camera;

	public void Local_Start(){
		BaseGame.effectfont = GetComponent<effect_font>();

		// Only scoreList and font_text_sprite are dropped here; m_effect keeps its old references.
		if(scoreList!=null){
            scoreList.Clear();
			scoreList=null;
		}
		if(font_text_sprite!=null){
			font_text_sprite=null;
		}
	}

	public void Init_Effect(){

		effect_index = 0;
		effect_Maxindex = 5;

		//plus score init
		if(scoreList==null){
			scoreList=new List<UILabel>();
			for(int i=0;i<effect_Maxindex;i++){
                // With i from 0 to 4 the names are "00_font_score" to "04_font_score"; each must
                // exist in the scene, or GetComponent is called on null.
                scoreList.Add(GameObject.Find(string.Format("0{0}_font_score",i)).GetComponent<UILabel>());
			}
			// speed_sprite is looked up only when scoreList is rebuilt, so both are refreshed
			// together.
			speed_sprite=GameObject.Find("20_speed_text").GetComponent<UISprite>();
		}
		//font init
		if(font_text_sprite ==null){
			font_text_sprite=GameObject.Find("10_font_text").GetComponent<UISprite>();
		}
		//CHR effection init
		if(m_effect == null){
			m_effect = new List<GameObject>();
			// The order of these names sets the index that a CHR_EFFECT value selects in m_effect.
			string[] name = {"cloud_line",  "kwangguan_attack"};
			for(int i = 0; i < name.Length; i++){
				m_effect.Add(GameObject.Find(name[i]));
			}
		}

		// Every call passes a hide flag, so this leaves all feedback hidden, resets m_fonttype to
		// INIT and deactivates every character effect.
		Set_SpeedEffect(false);
		Set_FontEffect(true, Vector3.zero,false);
		Set_ScoreEffect(Vector3.zero,0,false);
		Set_ChrEffect(CHR_EFFECT.INIT);
	}

	#region "PUBLIC"
	//================================================================================
	//set score effect
	//================================================================================
	public void Set_ScoreEffect(Vector3 _pos,int _score, bool _isview){
	
		if(_isview){

			// A score of 150 shows as "+150".
			scoreList[effect_index].text= string.Format("+{0}",_score);
			
			// The hit point goes to screen pixels, moves 100 px right and 50 px up, then comes
			// back through the GUI camera with z flattened to 0; the label then rises 5 units and
			// fades from 1 to 0 over 0.5 s.
			Vector3 pos = main_camera.WorldToScreenPoint(_pos);
			pos.x +=100f;
			pos.y +=50f;
			pos.z = -0.1f;
			Vector3 ypso = gui_camera.ScreenToWorldPoint(pos);
			ypso.z=0f;
		
			scoreList[effect_index].transform.position = ypso;
			ypso.y +=5f;
			TweenPosition.Begin(scoreList[effect_index].gameObject,0.5f,ypso);
			scoreList[effect_index].alpha=1f;
			TweenAlpha.Begin(scoreList[effect_index].gameObject,0.5f,0f);


			// With five labels, the sixth call reuses label 0 and restarts its tweens even if it
			// is still fading.
			effect_index++;
			if(effect_index > effect_Maxindex-1){
				effect_index=0;
			}

		}else{

			// Hiding makes every label transparent and moves it to the origin but leaves
			// effect_index where it was.
			for(int i = 0; i < scoreList.Count; i++){
				scoreList[i].alpha =0f;
				scoreList[i].transform.position=Vector3.zero;
			}
		}
	
	}

	//================================================================================
	//set score font
	//================================================================================
	public void Set_FontEffect(bool _isgood, Vector3 _pos, bool _isview){


		// When the saved option at index 3 is false, showing is skipped; a hide request still
		// runs.
		if(!SaveLoad.instance.Get_Data().option[3] && _isview){
			return;
		}

		EFFECT_FONT  m_newtype;
		if(_isgood){
			// Random.Range with ints excludes its upper bound, so a good result casts 0 or 1 and a
			// bad result casts 2 or 3 to EFFECT_FONT.
			m_newtype = (EFFECT_FONT)Random.Range(0,2);
		}else{
			m_newtype = (EFFECT_FONT)Random.Range(2,4);
		}


		if(_isview){

			// The sprite name is set again only when the drawn type differs from the last one;
			// hiding resets m_fonttype to INIT.
			if(m_fonttype != m_newtype){
				Set_FontEffect(m_newtype);
				m_fonttype=m_newtype;
			}


			// The word sits 50 px right and 50 px up from the hit point, and it grows from 90×80
			// to 120×100 while fading out over 0.3 s.
			Vector3 pos = main_camera.WorldToScreenPoint(_pos);
			pos.x +=50f;
			pos.y +=50f;
			pos.z = -0.1f;
			Vector3 ypso = gui_camera.ScreenToWorldPoint(pos);
			ypso.z=0f;
			font_text_sprite.transform.localScale= new Vector3(90,80,1);
			TweenScale.Begin(font_text_sprite.gameObject,0.3f,new Vector3(120,100,1));
			font_text_sprite.alpha=1f;
			TweenAlpha.Begin(font_text_sprite.gameObject,0.3f,0f);
			font_text_sprite.transform.position = ypso;
		}else{
	
			m_fonttype =EFFECT_FONT.INIT;
			font_text_sprite.alpha=0f;
			font_text_sprite.transform.position=Vector3.zero;
		}
	}
	/// <summary>
	/// Maps a type to its sprite name; any value outside the four cases leaves the current sprite
	/// as it was.
	/// </summary>
	private void Set_FontEffect(EFFECT_FONT _type){
		
		switch(_type){
		case EFFECT_FONT.GOOD1:
			font_text_sprite.spriteName = "fx_font_aja";
			break;
		case EFFECT_FONT.GOOD2:
			font_text_sprite.spriteName = "fx_font_yap";
			break;
		case EFFECT_FONT.BAD1:
			font_text_sprite.spriteName = "fx_font_kek";
			break;
		case EFFECT_FONT.BAD2:
			font_text_sprite.spriteName = "fx_font_wuk";
			break;
		}
	}

	//================================================================================
	//set speed effect
	//================================================================================
	public void Set_SpeedEffect(bool _isview){

		if(_isview){

			// Showing plays the speed-up voice, places the banner at local y 100 and fades it out
			// over 1.5 s; hiding parks it, transparent, at y 500.
			BaseGame.sound.Play_MultySound(CM_SOUND.VOI_SPEEDUP);

			speed_sprite.alpha=1f;
			TweenAlpha.Begin(speed_sprite.gameObject,1.5f,0f);

			speed_sprite.transform.localPosition = new Vector3(0,100,0);

		}else{
			speed_sprite.alpha=0;
			speed_sprite.transform.localPosition= new Vector3(0,500,0);
		}

	}

	//================================================================================
	//character effect
	//================================================================================
	public void Set_ChrEachEffect(CHR_EFFECT _effect, bool _isActive){
		
		// Toggles one object directly and leaves m_saveEffect and m_isActiveEffect unchanged, so
		// Set_ChrEffect's record can differ from what is actually shown.
		if(m_effect != null){
			m_effect[(int)_effect].SetActive(_isActive);
		}
		
	}


	public void Set_ChrEffect(CHR_EFFECT _effect){
	
		// INIT switches off every object, NULL switches off only the recorded one, and any other
		// value shows that effect.
		switch(_effect){
		case CHR_EFFECT.INIT:
		
			for(int i = 0; i < m_effect.Count; i++){
				m_effect[i].SetActive(false);
			}
			
			m_isActiveEffect = false;
			
			break;
		case CHR_EFFECT.NULL:
			
			// The recorded effect is switched off only when one is marked active and its value is
			// not negative, since that value is used as an index into m_effect.
			if(m_isActiveEffect)
				if((int)m_saveEffect > -1)
					m_effect[(int)m_saveEffect].SetActive(false);
			
			m_isActiveEffect = false;
			
			break;
			
		default:
			
			// Repeating the effect that is shown leaves its object untouched; switching first turns
			// off the previous one.
			if(_effect != m_saveEffect || !m_isActiveEffect){
				if(m_isActiveEffect)
					if((int)m_saveEffect > -1)
						m_effect[(int)m_saveEffect].SetActive(false);
				
				m_effect[(int)_effect].SetActive(true);
			}
			
			// Recording the effect lets a later NULL or a different effect find the object to turn
			// off.
			m_saveEffect = _effect;
			
			m_isActiveEffect = true;
			
			break;
		}
		
	}
	#endregion
}
