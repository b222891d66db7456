/*
 * Builds and animates a themed scrolling background. Set_GameStart loads sprites named after
 * BaseGame.game_thema, lays out a grid of wave layers with several side-by-side copies in each,
 * and resets the sky tint. On each unpaused frame, Update scrolls those copies left at a per-layer
 * fraction of BaseGame.gamespeed and wraps any copy that passes the left bound back to the right.
 * It also blends the sky sprite toward the target color chosen by Set_SkyColor. Nothing scrolls or
 * blends before Set_GameStart, because ismove_wave and m_isChangeColor stay false until init_wave
 * and Set_SkyColor set them.
 */
using UnityEngine;

public class Bg_Control : MonoBehaviour
{
    [SerializeField]
    private int wave_layer = 4;
    [SerializeField]
    private int wave_Count = 3;

    private bool ismove_wave;
    /// <summary>
    /// Per-layer multiplier of BaseGame.gamespeed, so deeper layers scroll at different rates.
    /// </summary>
    private float[] wave_speed;
    /// <summary>
    /// Per-layer spacing between copies, which also sets that layer's wrap bound.
    /// </summary>
    private float[] wave_MaxSize;

    private Transform[,] wave_obj;
    private Vector3 m_pos;
    private int wave_delay_cnt;

    private Color m_ChangeColor;
    /// <summary>
    /// Scratch for Update_SkyColor: 0 is the current color, 1 the target, 2 the SmoothDamp velocity
    /// carried between calls and never cleared, and 3 the result.
    /// </summary>
    private Color[] colors = new Color[4];
    private bool m_isChangeColor;

    private int sky_color_index;
    /// <summary>
    /// Call counter that lets the blend step run only on every fourth call.
    /// </summary>
    private int sky_color;
    /// <summary>
    /// Accumulated blend time; blending stops once it reaches three times the step time argument.
    /// </summary>
    private float sky_time;

    public tk2dSprite m_skysprite;
    public tk2dSprite m_layer_01_sprite;
    public tk2dSprite m_layer_01_tile;
    public tk2dSprite[] m_layer_sprite;

    void OnDestroy()
    {
        wave_speed = null;
        wave_MaxSize = null;
        wave_obj = null;
    }

    public void Set_GameStart()
    {
        init_wave();
    }

    void Update()
    {
        if (BaseGame.isPause)
            return;

        Update_Wave();
        Update_SkyColor( 1.5f );
    }

    /// <summary>
    /// Scratch values reused by Update_Wave for each layer.
    /// </summary>
    private float _movebase;
    private float _movevalue;
    private float _endposx;

    private void Init_SkyColor()
    {
        sky_color = 0;
        sky_color_index = 0;
        Set_SkyColor(sky_color_index, false);
    }

    public int Get_SkyIndex()
    {
        return sky_color_index;
    }

    public void Set_SkyColor(int _index, bool _isUpdate)
    {
        Color[] colorarray = new Color[4]{
            new Color(1f, 1f, 1f, 1f),
            new Color(1f, 0.96f, 0.83f, 1f),                      
            new Color(0.81f, 0.69f, 0.35f, 1.0f),
            new Color(0.0f, 0.0f, 0.0f, 1.0f)
        };

        m_isChangeColor = _isUpdate;
        sky_time = 0;

        // Indices above 3 wrap to 0, so 4 selects the first (white) entry.
        if ( _index > colorarray.Length -1 )
            _index = 0;

        sky_color_index = _index;
        // In fever the last (black) entry is used whatever _index is, but sky_color_index still
        // records _index, so a later call can restore it.
        if (BaseGame.isfever)
            m_ChangeColor = colorarray[colorarray.Length - 1];
        else
            m_ChangeColor = colorarray[_index];
    }

    public void Update_SkyColor( float _time )
    {
        if (!m_isChangeColor)
            return;

        // sky_color counts 1, 2, 3, 4; only on the fourth call does a blend step run, and then the
        // counter restarts at 0.
        sky_color++;
        if (sky_color > 3)
        {
            sky_color = 0;

            // Step time is _time scaled by iTween's updateTimePercentage; with Update passing 1.5,
            // each step adds 1.5 times that percentage to sky_time.
            float time = _time;
            time *= iTween.Defaults.updateTimePercentage;

            // colors[0] is read back from the sprite on each step, so SmoothDamp always starts
            // from the color currently shown.
            colors[0] = colors[1] = m_skysprite.color;
            colors[1] = m_ChangeColor;
            sky_time += time;

             //컬러값 변경.
            colors[3].r = Mathf.SmoothDamp( colors[0].r, colors[1].r, ref colors[2].r, time );
            colors[3].g = Mathf.SmoothDamp( colors[0].g, colors[1].g, ref colors[2].g, time );
            colors[3].b = Mathf.SmoothDamp( colors[0].b, colors[1].b, ref colors[2].b, time );
            colors[3].a = Mathf.SmoothDamp( colors[0].a, colors[1].a, ref colors[2].a, time );
            m_skysprite.color = colors[3];

            // When sky_time reaches 3 * _time (4.5 from Update), Set_SkyColor is called with the
            // same index and false: the target stays, blending turns off and sky_time is cleared.
            if (sky_time >= _time * 3f)
                Set_SkyColor(Get_SkyIndex(), false);
        }
    }

    private void init_wave()
    {
        Vector3 pos = Vector3.zero;

        // The arrays and the sprite-to-transform map are built only on the first call. Later calls
        // reload sprites and reset positions but keep the first random basesize.
        if ( wave_obj == null )
        {
            wave_speed = new float[] { 0.4f, 0.5f, 0.6f, 1.3f };
            wave_obj = new Transform[wave_layer, wave_Count];
            wave_MaxSize = new float[wave_layer];

            // Float Random.Range includes both ends, so basesize lies in 2..2.51. Each deeper
            // layer is 0.1 narrower, e.g. 2.2 gives 2.2, 2.1, 2.0, 1.9.
            float basesize = 2f + Random.Range(0f,0.51f);

            for (int i = 0; i < wave_layer; i++)
            {
                for ( int j = 0 ; j < wave_Count ; j++ )
                {
                    // Sprites are stored row by row: copy j of layer i sits at i * wave_Count + j,
                    // e.g. layer 1, copy 2 is index 5 with three copies.
                    wave_obj[i,j] = m_layer_sprite[i*wave_Count + j].transform;
                }

                wave_MaxSize[i] = basesize - (i*0.1f);
            }
        }

        string sprname = string.Format("bg_{0:00}_sky",BaseGame.game_thema);
        m_skysprite.SetSprite( sprname );

        sprname = string.Format("bg_{0:00}_layer01", BaseGame.game_thema);
        m_layer_01_sprite.SetSprite( sprname );
        
        sprname = string.Format("bg_{0:00}_layer01_tile", BaseGame.game_thema);
        m_layer_01_tile.SetSprite( sprname );

        for ( int i = 0 ; i < wave_layer ; i++ )
        {
            for (int j = 0; j < wave_Count; j++)
            {
                // Every layer except the last uses number i + 2, since layer01 is the separate
                // sprite; the last uses i + 1. With four layers this gives 02, 03, 04, 04, so the
                // last two layers share one image.
                if( i == wave_layer -1 )
                    sprname = string.Format("bg_{0:00}_layer{1:00}", BaseGame.game_thema, i + 1);
                else
                    sprname = string.Format("bg_{0:00}_layer{1:00}", BaseGame.game_thema, i + 2);

                m_layer_sprite[i * wave_Count + j].SetSprite(sprname);
            }
        }

        // wave obj position setting.
        for ( int i = 0 ; i < wave_layer ; i++ )
        {
            for (int j = 0; j < wave_Count; j++)
            {
                pos = wave_obj[i,j].position;
                // Copies sit at x = (j - 1) * size, e.g. a size of 2.2 gives -2.2, 0 and 2.2,
                // centred on the origin.
                pos.x = j*wave_MaxSize[i] - wave_MaxSize[i];
                wave_obj[i, j].position = pos;
            }
        }

        // Saved option 3 decides whether the waves scroll at all.
        Set_Wave( SaveLoad.instance.Get_Data().option[3] );

        // Runs last, so each start leaves the sky white with blending off.
        Init_SkyColor();
    }

    private void Set_Wave( bool _isupdate )
    {
        ismove_wave = _isupdate;
    }

    private void Update_Wave()
    {
        // wave Move Update.
        if ( ismove_wave )
        {
            if (BaseGame.gamespeed > 0)
            {
                if (BaseGame.game_state == GAME_STATE.GAME || BaseGame.isTutorial)
                {
                    wave_delay_cnt++;
                    // Movement happens only on every second qualifying frame.
                    if (wave_delay_cnt > 1)
                    {
                        wave_delay_cnt = 0;

                        _movevalue = 0;
                        _endposx = 0;
                        _movebase = BaseGame.gamespeed;

                        for (int i = 0; i < wave_layer; i++)
                        {
                            // For example, a gamespeed of 0.1 on layer 0 (speed 0.4) moves copies
                            // 0.04 per step.
                            _movevalue = _movebase * wave_speed[i];
                            // The wrap bound is 1.5 sizes, half a copy beyond the outermost
                            // laid-out position.
                            _endposx = wave_MaxSize[i] + wave_MaxSize[i] * 0.5f;

                            for (int j = 0; j < wave_Count; j++)
                            {
                                m_pos = wave_obj[i,j].position;

                                // With size 2 (bound 3) and a move of 0.04, a copy at -2.97 would
                                // reach -3.01, so it is set to 3 - 0.1 = 2.9 instead. The wrap
                                // sets the world position, while Translate moves along the
                                // object's own axes (Space.Self by default).
                                if( m_pos.x - _movevalue <= -_endposx )
                                {
                                    m_pos.x = _endposx - _movevalue * 2.5f;
                                    wave_obj[i,j].position = m_pos;
                                }
                                else
                                    wave_obj[i,j].Translate( -_movevalue, 0, 0 );
                            }
                        }
                    }
                }
            }
        }
    }
}
