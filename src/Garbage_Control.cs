/*
 * Pools map objects by tag. At start it sorts every Transform under each root object into one list
 * per tag (road, deco, wall, trap, cannon, item, event). Request_GameObject takes an object out of
 * its list, and Recive_GameObject puts a returned object back and parks it under its tag's root. A
 * request on an empty list returns null, so callers must handle running out.
 */
using UnityEngine;
using System.Collections.Generic;

public class Garbage_Control : MonoBehaviour {

    /// <summary>
    /// Indexed by tag position: Regist_GameObject reads one root per entry of
    /// Util_Map.Get_ObjectArrayTag, and Recive_GameObject parents by Util_Map.Get_ObjectTagindex,
    /// so both orders must match.
    /// </summary>
    public GameObject[] root_obj;

    [HideInInspector]
    public List<GameObject> list_road = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_deco = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_wall = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_trap = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_cannon = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_item = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_event = new List<GameObject>();

    public void Local_Start() {
        Regist_GameObject();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Called from Local_Start; repeated calls would add the same objects again.
    /// </summary>
    private void Regist_GameObject() {
        string[] _objarray = Util_Map.Get_ObjectArrayTag();
        for( int i = 0; i < _objarray.Length; i++ ) {
            // GetComponentsInChildren also returns the root's own Transform; any tag not listed in
            // the switch is ignored.
            Transform[] _trans = root_obj[i].GetComponentsInChildren<Transform>();
            foreach( Transform _tran in _trans ) {
                switch( _tran.tag ) {
                    case "road":
                        list_road.Add( _tran.gameObject );
                        break;
                    case "deco":
                        list_deco.Add( _tran.gameObject );
                        break;
                    case "wall":
                        list_wall.Add( _tran.gameObject );
                        break;
                    case "trap":
                        list_trap.Add( _tran.gameObject );
                        break;
                    case "cannon":
                        list_cannon.Add( _tran.gameObject );
                        break;
                    case "item":
                        list_item.Add( _tran.gameObject );
                        break;
                    case "event":
                        list_event.Add( _tran.gameObject );
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Removes and returns one pooled object of the kind, or null when that list is empty.
    /// </summary>
    public GameObject Request_GameObject( OBJ_KIND _objkind ) {
        GameObject _result = null;
        int _reqindex = 0;
        switch( _objkind ) {
            case OBJ_KIND.ROAD:
                if( list_road.Count > 0 ) {
                    // Roads come from the end of the list (last returned first); every other kind
                    // comes from the front (oldest first).
                    _reqindex = list_road.Count-1;
                    _result = list_road[_reqindex];
                    list_road.RemoveAt(_reqindex);
                }
                break;
            case OBJ_KIND.DECO:
                if( list_deco.Count > 0 ) {
                    _result = list_deco[0];
                    list_deco.RemoveAt(0);
                }
                break;
            case OBJ_KIND.WALL:
                if( list_wall.Count > 0 ) {
                    _result = list_wall[0];
                    list_wall.RemoveAt(0);
                }
                break;
            case OBJ_KIND.TRAP:
                if( list_trap.Count > 0 ) {
                    _result = list_trap[0];
                    list_trap.RemoveAt(0);
                }
                break;
            case OBJ_KIND.CANNON:
                if( list_cannon.Count > 0 ) {
                    _result = list_cannon[0];
                    list_cannon.RemoveAt(0);
                }
                break;
            case OBJ_KIND.ITEM:
                if( list_item.Count > 0 ) {
                    _result = list_item[0];
                    list_item.RemoveAt(0);
                }
                break;
            case OBJ_KIND.EVENT:
                if( list_event.Count > 0 ) {
                    _result = list_event[0];
                    list_event.RemoveAt(0);
                }
                break;
        }
        return _result;
    }

    /// <summary>
    /// Returns an object to its tag's list and parks it under that tag's root.
    /// </summary>
    public void Recive_GameObject( GameObject _gameobj ) {
        int _index = Util_Map.Get_ObjectTagindex( _gameobj.tag );
        int _size = 0;
        switch( _gameobj.tag ) {
            case "road":
                list_road.Add( _gameobj );
                // The x offset spreads parked objects along a line: roads are 2 units apart (the
                // third road sits at x 6), the other kinds 1 unit apart.
                _size = list_road.Count*2;
                break;
            case "deco":
                list_deco.Add( _gameobj );
                _size = list_deco.Count*1;
                break;
            case "wall":
                list_wall.Add( _gameobj );
                _size = list_wall.Count*1;
                break;
            case "trap":
                list_trap.Add( _gameobj );
                _size = list_trap.Count*1;
                break;
            case "cannon":
                list_cannon.Add( _gameobj );
                _size = list_cannon.Count*1;
                break;
            case "item":
                list_item.Add( _gameobj );
                _size = list_item.Count*1;
                break;
            case "event":
                list_event.Add( _gameobj );
                _size = list_event.Count*1;
                break;
        }
        _gameobj.transform.parent = root_obj[_index].transform;
        _gameobj.transform.localPosition = new Vector3( _size, 0, 0 );
    }
}
