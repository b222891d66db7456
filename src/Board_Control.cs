/*
 * Builds and scrolls the playfield from pre-authored map chunks. Init_Board can preload chunk data
 * into m_loadinfo and then lays down the first chunk at offset zero. Each later Add_MapData call
 * picks the next chunk index from the stage/level table and appends that chunk to the right of the
 * last one. Objects come from the garbage-control pool or are instantiated from the prefab fields,
 * and each object registered in the per-kind lists is moved every FixedUpdate while play runs.
 * Clear_GameObject and Clear_MapData switch objects to their inactive state instead of destroying
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Board_Control : MonoBehaviour
{
    /// <summary>
    /// Last chunk type chosen; it is passed back into Util.Except_Random on the next pick.
    /// </summary>
    private int load_map_type;
    /// <summary>
    /// Counts the chunks taken at the current level. It resets to 1, not 0, when the level
    /// advances, because the chunk that caused the advance counts as the first at the new level.
    /// </summary>
    private int load_map_index;
    /// <summary>
    /// Chunk data cache indexed by level * 100 + type, so 450 slots cover levels 0 to 4 with types
    /// up to 14 (highest index used is 414).
    /// </summary>
    private LoadInfo[] m_loadinfo;

    public GameObject create_road;
    public GameObject create_deco;
    public GameObject create_item;
    public GameObject create_event;
    /// <summary>
    /// Prefab arrays for kinds with variants are indexed directly by the chunk entry's type value
    /// in Get_GameObject.
    /// </summary>
    public GameObject[] create_wall;
    public GameObject[] create_trap;
    public GameObject[] create_cannon;
    public GameObject Garbage_Parent;
    /// <summary>
    /// Marker placed at the right edge of each newly loaded chunk and moved along with the board
    /// every fixed step.
    /// </summary>
    public game_mapload_collier MapLoad_Collier;

    // Rows are game stages, columns are map levels; each value is the number of chunks to play at that level.
    private int[,] m_maploaddata2 = new int[,]
    {
        {5, 4, 3, 1, 1}, {4, 3, 2, 1, 1}, {3, 2, 2, 1, 1}, {2, 3, 2, 1, 1}, {1, 2, 3, 1, 1},
        {1, 4, 3, 1, 1}, {1, 4, 3, 1, 1}, {1, 3, 3, 1, 1}, {1, 3, 3, 1, 1}, {1, 3, 3, 1, 1},
        {0, 2, 3, 1, 1}, {0, 2, 3, 1, 1}, {0, 2, 3, 1, 1}, {0, 2, 3, 1, 1}, {0, 2, 3, 1, 1},
        {0, 2, 2, 2, 1}, {0, 2, 2, 2, 1}, {0, 2, 2, 2, 1}, {0, 2, 2, 2, 2}, {0, 2, 2, 2, 2},
        {0, 2, 2, 3, 2}, {0, 1, 2, 3, 2}, {0, 1, 2, 3, 2}, {0, 1, 2, 3, 2}, {0, 1, 2, 3, 2},
        {0, 0, 2, 3, 3}, {0, 0, 2, 3, 3}, {0, 0, 2, 3, 3}, {0, 0, 2, 3, 3}, {0, 0, 2, 3, 3},
        {0, 0, 2, 3, 3}, {0, 0, 2, 3, 3}, {0, 0, 2, 3, 3}, {0, 0, 2, 3, 3}, {0, 0, 1, 3, 3},
        {0, 0, 1, 3, 4}, {0, 0, 1, 3, 4}, {0, 0, 1, 3, 4}, {0, 0, 1, 3, 4}, {0, 0, 0, 3, 5}
    };
    /// <summary>
    /// Number of chunk types per level, so level 2 uses files map_200 to map_214.
    /// </summary>
    private int m_mapDataMaxCnt = 15;

    /// <summary>
    /// Registered objects per kind. Move_Obejct iterates only these lists, so an object that is not
    /// registered here never scrolls.
    /// </summary>
    private List<game_road> list_road = new List<game_road>();
    private List<game_deco> list_deco = new List<game_deco>();
    private List<game_wall> list_wall = new List<game_wall>();
    private List<game_trap> list_trap = new List<game_trap>();
    private List<game_cannon> list_cannon = new List<game_cannon>();
    private List<game_item> list_item = new List<game_item>();
    private List<game_event> list_event = new List<game_event>();

    internal static Vector3 endPosition = new Vector3(11f, 11f, 0f);

    /// <summary>
    /// Picks the next chunk and appends it after the current content, loading its file on first use
    /// if Init_Board did not preload it. Get_MapIndex advances the level counters as a side effect,
    /// so each call consumes one chunk slot.
    /// </summary>
    public void Add_MapData()
    {
        int mapIndex = Get_MapIndex();
        if (m_loadinfo[mapIndex].isload)
        {
            Load_Map(m_loadinfo[mapIndex], false);
        }
        else
        {
            // Three-digit zero padding, e.g. index 7 gives map_007 and 207 gives map_207.
            string fileName = string.Format("map_{0:000}", mapIndex);
            m_loadinfo[mapIndex] = Util_Map.Load_fileData(fileName, true);
            Load_Map(m_loadinfo[mapIndex], false);
        }
    }

    /// <summary>
    /// Places every entry of a chunk shifted right by offsetX. pos, scale, data, subpos and
    /// subscale are parallel arrays indexed by entry, and data holds kind, type and sub-element
    /// count.
    /// </summary>
    private void Load_Map(LoadInfo loadinfo, bool _isFirst)
    {
        int count = loadinfo.count;
        float maxX = 0f;
        Vector3[] subPositions = null;
        Vector3[] subScales = null;

        // maxX starts at 0, so a chunk whose x values are all negative gets maxX 0.
        for (int i = 0; i < count; i++)
        {
            if (maxX < loadinfo.pos[i, 0])
            {
                maxX = loadinfo.pos[i, 0];
            }
        }

        // gap is 2.4 to 2.5, so the default offset is 6.4 to 6.5. Example: maxX 3 with gap 2.45
        // gives 6.45, which exceeds 3, so offsetX becomes 5.45. With maxX 10 the offset stays
        // 6.45.
        float gap = 2.3f + Random.Range(0.1f, 0.2f);
        float offsetX = 4f + gap;
        // The first chunk keeps its authored coordinates.
        if (_isFirst)
        {
            offsetX = 0f;
        }
        else if (offsetX > maxX)
        {
            offsetX = maxX + gap;
        }

        for (int i = 0; i < count; i++)
        {
            // Reset per entry so an entry without sub-elements passes null rather than the
            // previous entry's arrays.
            subPositions = null;
            subScales = null;
            if (loadinfo.data[i, 2] > 0)
            {
                subPositions = new Vector3[loadinfo.data[i, 2]];
                subScales = new Vector3[loadinfo.data[i, 2]];
                for (int j = 0; j < loadinfo.data[i, 2]; j++)
                {
                    subPositions[j] = new Vector3(loadinfo.subpos[i, j, 0], loadinfo.subpos[i, j, 1], loadinfo.subpos[i, j, 2]);
                    subScales[j] = new Vector3(loadinfo.subscale[i, j, 0], loadinfo.subscale[i, j, 1], loadinfo.subscale[i, j, 2]);
                }
            }
            Create_GameObject((OBJ_KIND)loadinfo.data[i, 0], loadinfo.data[i, 1],
                new Vector3(loadinfo.pos[i, 0] + offsetX, loadinfo.pos[i, 1], loadinfo.pos[i, 2]),
                new Vector3(loadinfo.scale[i, 0], loadinfo.scale[i, 1], loadinfo.scale[i, 2]),
                subPositions, subScales);
        }

        // The marker lands at the chunk's rightmost shifted x, e.g. 3 + 5.45 = 8.45.
        MapLoad_Collier.Set_Position(new Vector3(maxX + offsetX, 0f, 0f));
    }

    /// <summary>
    /// Takes a pooled object of the kind when one is available; otherwise it instantiates the
    /// prefab and registers it so it gets moved. Util_Map.Set_GameObject then applies type,
    /// position, scale and sub-elements.
    /// </summary>
    public void Create_GameObject(OBJ_KIND _sel_kind, int _seltype, Vector3 _pos, Vector3 _scale, Vector3[] _subpos, Vector3[] _subscale)
    {
        // Decorations are skipped entirely while save option 3 is off.
        if (!SaveLoad.instance.Get_Data().option[3] && _sel_kind == OBJ_KIND.DECO)
        {
            return;
        }

        GameObject obj = BaseGame.garbagecontrol.Request_GameObject(_sel_kind);
        if (obj == null)
        {
            GameObject prefab = Get_GameObject(_sel_kind, _seltype);
            obj = Object.Instantiate(prefab) as GameObject;
            // Registration happens only for fresh instances; pooled objects are not added to the
            // lists again here.
            Resist_BoardGameobject(obj);
        }

        if (obj != null)
        {
            Util_Map.Set_GameObject(obj, _seltype, _pos, _scale, _subpos, _subscale);
        }
        else
        {
            Debug.Log("NULL Create_GameObject = " + _sel_kind + " SCALE = " + _pos);
        }
    }

    /// <summary>
    /// Same pooling path as Create_GameObject but without the decoration option check. The item is
    /// reparented under the root for its tag and configured through Create_ObjectNow, with the type
    /// cast to MAPITEM_TYPE.
    /// </summary>
    public void Create_GameItem(OBJ_KIND _sel_kind, int _seltype, Vector3 _pos, Vector3 _scale)
    {
        GameObject obj = BaseGame.garbagecontrol.Request_GameObject(_sel_kind);
        if (obj == null)
        {
            GameObject prefab = Get_GameObject(_sel_kind, _seltype);
            obj = Object.Instantiate(prefab) as GameObject;
            Resist_BoardGameobject(obj);
        }

        if (obj != null)
        {
            game_item item = obj.GetComponent<game_item>();
            obj.transform.parent = Util_Map.Get_RootTransform(obj.tag);
            item.Create_ObjectNow((MAPITEM_TYPE)_seltype, _pos, _scale);
        }
        else
        {
            Debug.Log("NULL Create_GameObject = " + _sel_kind + " SCALE = " + _pos);
        }
    }

    /// <summary>
    /// Maps a kind to its prefab. Only wall, trap and cannon use _seltype, which must lie within
    /// their array bounds, and unknown kinds give null.
    /// </summary>
    private GameObject Get_GameObject(OBJ_KIND _kind, int _seltype)
    {
        switch (_kind)
        {
            case OBJ_KIND.ROAD:
                return create_road;
            case OBJ_KIND.DECO:
                return create_deco;
            case OBJ_KIND.WALL:
                return create_wall[_seltype];
            case OBJ_KIND.TRAP:
                return create_trap[_seltype];
            case OBJ_KIND.CANNON:
                return create_cannon[_seltype];
            case OBJ_KIND.ITEM:
                return create_item;
            case OBJ_KIND.EVENT:
                return create_event;
            default:
                return null;
        }
    }

    public void Local_Start()
    {
        Resist_BoardList();
    }

    /// <summary>
    /// Rebuilds the per-kind lists from every active scene object carrying one of the map tags. The
    /// lists are cleared first, so repeated calls do not duplicate entries.
    /// </summary>
    public void Resist_BoardList()
    {
        list_road.Clear();
        list_deco.Clear();
        list_wall.Clear();
        list_trap.Clear();
        list_cannon.Clear();
        list_item.Clear();
        list_event.Clear();

        string[] tags = Util_Map.Get_ObjectArrayTag();
        for (int i = 0; i < tags.Length; i++)
        {
            GameObject[] objects = GameObject.FindGameObjectsWithTag(tags[i]);
            foreach (GameObject obj in objects)
            {
                Resist_BoardGameobject(obj);
            }
        }
    }

    /// <summary>
    /// Dispatches on tag and casts the script from Util_Map.Get_GameScript to the matching type;
    /// objects with any other tag are ignored.
    /// </summary>
    public void Resist_BoardGameobject(GameObject _gameobject)
    {
        switch (_gameobject.tag)
        {
            case "deco":
                list_deco.Add((game_deco)Util_Map.Get_GameScript(_gameobject));
                break;
            case "wall":
                list_wall.Add((game_wall)Util_Map.Get_GameScript(_gameobject));
                break;
            case "road":
                list_road.Add((game_road)Util_Map.Get_GameScript(_gameobject));
                break;
            case "item":
                list_item.Add((game_item)Util_Map.Get_GameScript(_gameobject));
                break;
            case "trap":
                list_trap.Add((game_trap)Util_Map.Get_GameScript(_gameobject));
                break;
            case "cannon":
                list_cannon.Add((game_cannon)Util_Map.Get_GameScript(_gameobject));
                break;
            case "event":
                list_event.Add((game_event)Util_Map.Get_GameScript(_gameobject));
                break;
        }
    }

    /// <summary>
    /// Preloading runs only on the first call with _isloaddata, because m_loadinfo stays non-null
    /// afterwards, and it reads 5 levels × 15 types = 75 chunk files. Outside the tutorial scene
    /// the method then resets the level counters and places the first chunk at offset zero.
    /// </summary>
    public void Init_Board(bool _isloaddata)
    {
        if (_isloaddata && m_loadinfo == null)
        {
            m_loadinfo = new LoadInfo[450];
            int mapIndex = 0;
            for (int level = 0; level < m_maploaddata2.GetLength(1); level++)
            {
                for (int type = 0; type < m_mapDataMaxCnt; type++)
                {
                    mapIndex = level * 100 + type;
                    if (!m_loadinfo[mapIndex].isload)
                    {
                        m_loadinfo[mapIndex] = Util_Map.Load_fileData(string.Format("map_{0:000}", mapIndex), true);
                    }
                }
            }
        }

        Util_Map.Init_MapData();
        Util_Game.Set_GameThema();

        if (Application.loadedLevel != (int)SCENCE_TYPE.TUTORIAL)
        {
            // A -1 result from Create_MapParent leads to deactivating the objects already under
            // Map_0.
            if (Util_Map.Create_MapParent(0) == -1)
            {
                Clear_MapData();
            }
            init_MapIndex();
            if (_isloaddata)
            {
                // Get_MapIndex moves load_map_index from 0 to 1, so this first chunk counts toward
                // level 0 of the current stage.
                Load_Map(m_loadinfo[Get_MapIndex()], true);
            }
        }
    }

    private void init_MapIndex()
    {
        BaseGame.load_map_level = 0;
        load_map_index = 0;
    }

    /// <summary>
    /// Example for stage 0, row {5,4,3,1,1}: calls 1 to 5 stay at level 0. Call 6 makes the index 6
    /// &gt; 5, so it resets to 1, the sky color steps and the level becomes 1. A 0 in the row means
    /// the first call at that level already overflows and advances. Past level 4 the level wraps to
    /// 2.
    /// </summary>
    private void Set_MapIndex()
    {
        load_map_index++;
        if (load_map_index > m_maploaddata2[BaseGame.game_stage, BaseGame.load_map_level])
        {
            load_map_index = 1;
            BaseGame.bgcontrol.Set_SkyColor(BaseGame.bgcontrol.Get_SkyIndex() + 1, true);
            BaseGame.load_map_level++;
            if (BaseGame.load_map_level > m_maploaddata2.GetLength(1) - 1)
            {
                BaseGame.load_map_level = m_maploaddata2.GetLength(1) - 3;
            }
        }
    }

    /// <summary>
    /// Returns level * 100 + type, e.g. level 2 and type 7 gives 207.
    /// </summary>
    private int Get_MapIndex()
    {
        Set_MapIndex();
        load_map_type = Util.Except_Random(0, m_mapDataMaxCnt, load_map_type);
        return BaseGame.load_map_level * 100 + load_map_type;
    }

    /// <summary>
    /// Each child of Map_0 whose tag is one of the map tags is switched to its inactive state;
    /// Map_0 must exist in the scene.
    /// </summary>
    private void Clear_MapData()
    {
        GameObject mapRoot = GameObject.Find("Map_" + 0);
        string[] tags = Util_Map.Get_ObjectArrayTag();
        for (int i = 0; i < tags.Length; i++)
        {
            Transform[] children = mapRoot.GetComponentsInChildren<Transform>();
            foreach (Transform child in children)
            {
                if (Util_Map.Get_ObjectTagindex(child.tag) > -1)
                {
                    Clear_GameObject(child.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Sets the matching script inactive with its first type variant, skipping objects already
    /// inactive so Change_State is not called again. Walls and items change state only.
    /// </summary>
    public void Clear_GameObject(GameObject _gameobj)
    {
        switch (_gameobj.tag)
        {
            case "road":
                game_road road = _gameobj.GetComponent<game_road>();
                if (road.State != OBJ_STATE.INACTIVE)
                {
                    road.Change_State(ROAD_TYPE.ROAD_TYPE_01, OBJ_STATE.INACTIVE);
                }
                break;
            case "deco":
                game_deco deco = _gameobj.GetComponent<game_deco>();
                if (deco.State != OBJ_STATE.INACTIVE)
                {
                    deco.Change_State(DECO_TYPE.DECO_TYPE_01, OBJ_STATE.INACTIVE);
                }
                break;
            case "wall":
                game_wall wall = _gameobj.GetComponent<game_wall>();
                if (wall.State != WALL_STATE.INACTIVE)
                {
                    wall.Change_State(WALL_STATE.INACTIVE);
                }
                break;
            case "trap":
                game_trap trap = _gameobj.GetComponent<game_trap>();
                if (trap.State != TRAP_STATE.INACTIVE)
                {
                    trap.Change_State(TRAP_TYPE.TRAP_TYPE_01, TRAP_STATE.INACTIVE);
                }
                break;
            case "cannon":
                game_cannon cannon = _gameobj.GetComponent<game_cannon>();
                if (cannon.State != CANNON_STATE.INACTIVE)
                {
                    cannon.Change_State(CANNON_TYPE.CANNON_TYPE_01, CANNON_STATE.INACTIVE);
                }
                break;
            case "item":
                game_item item = _gameobj.GetComponent<game_item>();
                if (item.State != ITEM_STATE.INACTIVE)
                {
                    item.Change_State(ITEM_STATE.INACTIVE);
                }
                break;
            case "event":
                game_event gameEvent = _gameobj.GetComponent<game_event>();
                if (gameEvent.State != OBJ_STATE.INACTIVE)
                {
                    gameEvent.Change_State(EVENT_TYPE.EVENT_TYPE_01, OBJ_STATE.INACTIVE);
                }
                break;
        }
    }

    /// <summary>
    /// Nothing on the board moves while the game is paused.
    /// </summary>
    private void FixedUpdate()
    {
        if (BaseGame.isPause)
        {
            return;
        }
        Move_Obejct();
    }

    /// <summary>
    /// Activates roads, walls, decorations and events for the tutorial; traps, cannons and items
    /// are left as they are.
    /// </summary>
    public void Set_Obejct_Tutorial()
    {
        for (int i = 0; i < list_road.Count; i++)
        {
            list_road[i].Change_State(OBJ_STATE.ACTIVE);
        }
        for (int i = 0; i < list_wall.Count; i++)
        {
            list_wall[i].Change_WallState(WALL_STATE.ACTIVE);
        }
        for (int i = 0; i < list_deco.Count; i++)
        {
            list_deco[i].Change_State(OBJ_STATE.ACTIVE);
        }
        for (int i = 0; i < list_event.Count; i++)
        {
            list_event[i].Change_State(OBJ_STATE.ACTIVE);
        }
    }

    /// <summary>
    /// Runs only in GAME state or the tutorial, and only when gamespeed is non-zero. Items get
    /// Local_Update instead of Move_Block, and the load marker moves with the board.
    /// </summary>
    private void Move_Obejct()
    {
        if (BaseGame.game_state == GAME_STATE.GAME || BaseGame.isTutorial)
        {
            if (BaseGame.gamespeed != 0f)
            {
                for (int i = 0; i < list_road.Count; i++)
                {
                    list_road[i].Move_Block();
                }
                for (int i = 0; i < list_deco.Count; i++)
                {
                    list_deco[i].Move_Block();
                }
                for (int i = 0; i < list_wall.Count; i++)
                {
                    list_wall[i].Move_Block();
                }
                for (int i = 0; i < list_trap.Count; i++)
                {
                    list_trap[i].Move_Block();
                }
                for (int i = 0; i < list_cannon.Count; i++)
                {
                    list_cannon[i].Move_Block();
                }
                for (int i = 0; i < list_item.Count; i++)
                {
                    list_item[i].Local_Update();
                }
                for (int i = 0; i < list_event.Count; i++)
                {
                    list_event[i].Move_Block();
                }
                if (MapLoad_Collier != null)
                {
                    MapLoad_Collier.Move_Block();
                }
            }
        }
    }
}
