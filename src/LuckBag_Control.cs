/*
 * Spawns luck bags from a fixed set in turn on a countdown that runs only during unpaused play;
 * Create_LuckBagList must run first to reset the index, the timer and each bag.
 */
using UnityEngine;
using System;

public class LuckBag_Control : MonoBehaviour {

    private int m_index;
    private float m_Timer;

    public game_luckbag[] m_luckbag_list;

    private void Init_Timer() {
        // Integer Range(2, 15) yields 2 to 14, so the delay is 17 to 29 seconds.
        m_Timer = 15+UnityEngine.Random.Range( 2, 15 );
    }
	
    public void Create_LuckBagList() {
        m_index = 0;
        Init_Timer();
        for( int i = 0; i < m_luckbag_list.Length; i++ ) {
            m_luckbag_list[i].Create_LuckBag();
        }
    }

    public void Create_LuckBag() {
        // A busy bag skips this spawn without moving the index, and the timer still resets, so the
        // same bag is tried next time.
        if( m_luckbag_list[m_index].Get_Idle() ) {
            m_luckbag_list[m_index].Change_State( LUCKBAG_STATE.ACTIVE );
            m_index++;
            if( m_index > m_luckbag_list.Length-1 ) { m_index = 0; }
        }
        Init_Timer();
    }

	// Update is called once per frame
	void Update () {
        if( BaseGame.game_state == GAME_STATE.GAME && ! BaseGame.isPause ) {
            m_Timer -= Time.deltaTime;
            if( m_Timer <= 0 ) {
                Create_LuckBag();
            }
        }
	}
}
