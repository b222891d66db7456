// ========================
// 맵 관련 유틸
// =======================

using UnityEngine;
using System;
using System.IO;

public class Util_Map : MonoBehaviour
{
    public static string m_defaultSavePath = "Assets/Resources/map";

    /// <summary>
    /// Holds one root per tag, indexed in Get_ObjectArrayTag order (road is 0, event is 6).
    /// Create_MapParent fills it and Get_RootTransform reads it.
    /// </summary>
    public static GameObject[] root_object;

    /// <summary>
    /// Allocates the seven slots only when the array is null, so repeated calls keep the existing
    /// roots. It must run before Create_MapParent, whose Set_ObjectRoot writes into this array.
    /// </summary>
    public static void Init_MapData()
    {
        if ( root_object == null )
            root_object = new GameObject[7];
    }

    /// <summary>
    /// Maps a tag to its component. It returns null for any other tag or when the object lacks that
    /// component, and it is typed object, so callers cast the result.
    /// </summary>
    public static object Get_GameScript( GameObject _gameobject )
    {
        switch ( _gameobject.tag )
        {
            case "deco":
                return _gameobject.GetComponent<game_deco>();

            case "wall":
                return _gameobject.GetComponent<game_wall>();

            case "road":
                return _gameobject.GetComponent<game_road>();

            case "item":
                return _gameobject.GetComponent<game_item>();

            case "trap":
                return _gameobject.GetComponent<game_trap>();

            case "cannon":
                return _gameobject.GetComponent<game_cannon>();

            case "event":
                return _gameobject.GetComponent<game_event>();
        }

        return null;
    }

    public static void Set_GameObject( GameObject _gameobject, int _seltype, Vector3 _pos, Vector3 _scale, Vector3[] _subpos, Vector3[] _subscale )
    {
        // Reparents the object under the root for its tag before building it. A tag missing from
        // the tag list makes IndexOf return -1, and the root lookup then throws.
        _gameobject.transform.parent = Util_Map.Get_RootTransform( _gameobject.tag );

        switch ( _gameobject.tag )
        {
            case "deco":
                game_deco deco = _gameobject.GetComponent<game_deco>();
                // _seltype is cast to the enum that matches the tag; walls ignore it.
                deco.Create_Object( (DECO_TYPE) _seltype, _pos, _scale );
                break;

            case "wall":
                game_wall wall = _gameobject.GetComponent<game_wall>();
                wall.Create_WallObject( _pos, _scale );
                break;

            case "road":
                game_road road = _gameobject.GetComponent<game_road>();
                road.Create_Object( (ROAD_TYPE) _seltype, _pos, _scale );
                break;

            case "item":
                game_item item = _gameobject.GetComponent<game_item>();
                item.Create_Object( (MAPITEM_TYPE) _seltype, _pos, _scale );
                break;

            case "trap":
                game_trap trap = _gameobject.GetComponent<game_trap>();

                // A null _subpos selects the overload without sub parts; otherwise both sub arrays
                // are passed on.
                if ( _subpos == null )
                    trap.Create_Object( (TRAP_TYPE) _seltype, _pos, _scale );
                else
                    trap.Create_Object( (TRAP_TYPE) _seltype, _pos, _scale, _subpos, _subscale );
                break;

            case "cannon":
                game_cannon cannon = _gameobject.GetComponent<game_cannon>();

                if ( _subpos == null )
                    cannon.Create_Object( (CANNON_TYPE) _seltype, _pos, _scale );
                else
                    cannon.Create_Object( (CANNON_TYPE) _seltype, _pos, _scale, _subpos, _subscale );
                break;

            case "event":
                game_event _event = _gameobject.GetComponent<game_event>();
                _event.Create_Object( (EVENT_TYPE) _seltype, _pos, _scale );
                break;
        }
    }

    public static LoadInfo Load_fileData( string _filepath, bool _isLocal )
    {
        LoadInfo loadinfo = new LoadInfo();
        BinaryReader reader;
        string filepath;

        // Local names resolve under a Resources "map" folder and are read from a TextAsset's
        // bytes; other paths are opened as files.
        if( _isLocal )
            filepath = string.Format("map/{0}",_filepath);
        else
            filepath = _filepath;

        if ( _isLocal )
        {
            TextAsset bindata = (TextAsset) Resources.Load(filepath, typeof(TextAsset));

            MemoryStream stream = new MemoryStream(bindata.bytes);
            reader = new BinaryReader(stream); 

        }
        else
        {
            FileStream stream = File.Open( filepath, FileMode.Open );
            reader = new BinaryReader(stream); 
        }

        // The format is an Int16 record count, then per record three bytes, three position floats
        // and three scale floats, then data[i,2] sub parts of three position and three scale
        // floats each, all little-endian. A record with two sub parts takes 3 + 12 + 12 + 2 * 24 =
        // 75 bytes.
        int datacount = reader.ReadInt16();

        byte[,] data = new byte[datacount,3];
        float[,] pos = new float[datacount,3];
        float[,] scale = new float[datacount,3];
        // The sub arrays have room for three sub parts per record.
        float[,,] subpos = new float[datacount,3,3];
        float[,,] subscale = new float[datacount,3,3];

        // Any exception in the loop, including a short file or a sub count above 3, ends reading
        // at that point. Records not yet reached stay zero, and the result is still returned with
        // count set to the header value and isload true.
        try
        {
            for ( int i = 0 ; i < datacount ; i++ )
            {
                for ( int j = 0 ; j < data.GetLength(1) ; j++ )
                {
                    data[i,j] = reader.ReadByte();
                }

                for ( int j = 0 ; j < pos.GetLength(1) ; j++ )
                {
                    pos[i,j] = reader.ReadSingle();
                }

                for ( int j = 0 ; j < scale.GetLength(1) ; j++ )
                {
                    scale[i,j] = reader.ReadSingle();
                }

                for(int j = 0 ; j < data[i,2] ; j++)
                {
                    for(int k=0 ; k < subpos.GetLength(2) ; k++)
                    {
                        subpos[i,j,k] = reader.ReadSingle();
                    }

                    for( int k=0 ; k < subscale.GetLength(2) ; k++ )
                    {
                        subscale[i,j,k] = reader.ReadSingle();
                    }
                }
            }
        }
        catch
        {

        }

        // Closing the BinaryReader also closes the stream it wraps.
        reader.Close();

        loadinfo.count = datacount;
        loadinfo.data = data;
        loadinfo.pos = pos;
        loadinfo.scale = scale;
        loadinfo.subpos = subpos;
        loadinfo.subscale = subscale;
        loadinfo.isload = true;

        return loadinfo;
    }

    /// <summary>
    /// This order fixes each tag's index in root_object and in Get_ObjectTagindex. A new array is
    /// built on every call.
    /// </summary>
    public static string[] Get_ObjectArrayTag()
    {
        return new string[] { "road", "deco", "wall", "trap", "cannon", "item", "event"};
    }

    /// <summary>
    /// Creates "Map_N" with one child per tag (named like road_N), registers each child as the
    /// current root for its tag, and returns N + 1; for example, 0 creates Map_0 and returns 1. If
    /// an object named Map_N already exists, nothing changes and -1 is returned.
    /// </summary>
    public static int Create_MapParent( int _createIndex )
    {
        if ( GameObject.Find( "Map_" + _createIndex ) == null )
        {
            GameObject parent = new GameObject( "Map_" + _createIndex );

            string[] arraytag = Get_ObjectArrayTag();
            GameObject[] obj = new GameObject[arraytag.Length];

            for ( int i = 0 ; i < obj.Length ; i++ )
            {
                obj[i] = new GameObject( arraytag[i] + "_" + _createIndex );
                obj[i].transform.parent = parent.transform;

                // Overwrites slot i, so roots from an earlier map are replaced one by one.
                Set_ObjectRoot( obj, i );
            }

            return _createIndex + 1;
        }
        else
        {
            return -1;
        }
    }

    public static void Set_ObjectRoot( GameObject[] _obj, int _index )
    {
        // _index selects both the source element and the root slot.
        Util_Map.root_object[_index] = _obj[_index];
    }

    public static Transform Get_RootTransform( string _tag )
    {
        string[] arraytag = Util_Map.Get_ObjectArrayTag();
        int index = Array.IndexOf( arraytag, _tag );

        return Util_Map.root_object[index].transform;
    }

    /// <summary>
    /// Same lookup as Get_RootTransform's IndexOf, but an unknown tag returns -1 instead of
    /// throwing. The comparison is ordinal and case-sensitive.
    /// </summary>
    public static int Get_ObjectTagindex(string _tag)
    {
        string[] arraytag = Util_Map.Get_ObjectArrayTag();

        for(int i=0 ; i < arraytag.Length ; i++)
        {
            if( _tag.Equals(arraytag[i] ) )
                return i;
        }

        return -1;
    }
}
